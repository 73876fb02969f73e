/*
 * Turns Class models back into source code. The abstract base gives every member a do-nothing
 * default, and only the C# subclass overrides them; the others inherit the defaults. Each kind of
 * output comes in two forms: one builds and returns a string, the other writes to a StreamWriter.
 * In both forms the class step runs Check first, then emits each attribute and each operation
 * through the matching member method. The class being written is kept in a field because Check
 * takes no argument and reads it from there.
 */
using System;
using System.IO;

using UML.Core.Workbench;
using UML.Core.Control;
using UML.Core.Data;
using UML.Core.Workbench.GraphWidget;
using UML.Core.Element;
using UML.Core.Language;
namespace UML.Code.CodeGenerates
{
    /// <summary>
    /// 对象模型到代码的转换工厂
    /// </summary>
    public abstract class CodeGenerate : IGenerateClassCode, IGenerateMethodCode, IGeneratePropertyCode, ISemanticCheck
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CodeGenerate()
        {

        }

        /// <summary>
        /// 生成类的代码
        /// </summary>
        /// <param name="cls">类对象</param>
        /// <returns></returns>
        public virtual string GenerateCode(Class cls)
		{
            // Placeholder text returned for languages that don't override this method.
            return "Not Realized!";
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="cls"></param>
        /// <param name="streamWriter"></param>
        public virtual void GenerateCode(Class cls, StreamWriter streamWriter)
		{
			
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="streamWriter"></param>
        public virtual void GernerateMethod(Operation operation, StreamWriter streamWriter)
		{
			
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        public virtual string GernerateMethod(Operation operation)
		{
			return null;
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="streamWriter"></param>
        public virtual void GernerateProperty(UML.Core.Data.Attribute attribute, StreamWriter streamWriter)
		{
			
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public virtual string GernerateProperty(UML.Core.Data.Attribute attribute)
		{
			return null;
		}

        /// <summary>
        /// 语义验证
        /// </summary>
        /// <returns></returns>
        public virtual bool Check()
		{
            // Default result; without an override every class fails the check.
            return false;
		}


	}

    /// <summary>
    /// C++代码生成的工厂类
    /// </summary>
    public class CPlusCodeGenerate : CodeGenerate
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CPlusCodeGenerate()
        {
        }
	}

    /// <summary>
    /// Csharp代码生成的工厂类
    /// </summary>
    public class CsharpCodeGenerate : CodeGenerate
	{
		/// <summary>
		/// Set at the start of both GenerateCode overloads. Check reads it, so it must be set
		/// before Check runs.
		/// </summary>
		private Class _class;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public CsharpCodeGenerate()
        {
        }

		#region 代码生成 IGenerateCode 成员
        
        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="cls"></param>
        /// <returns></returns>
        public override string GenerateCode(Class cls)
		{
			string classCode = "";
			_class = cls;

			// A class with a blank name gets no header and no members, so the result is just "}".
			if(this.Check())
			{
				// A visibility outside these three cases adds no keyword.
				switch (cls.ClassData.Visibility)
				{
					case Visibity.Private:
						classCode += "private  ";
						break;
					case Visibity.Protected:
						classCode += "protected  ";
						break;
					case Visibity.Public:
						classCode += "public  ";
						break;
				}
				classCode += "class ";
				classCode += cls.Name;
                // Each member string starts with six spaces of its own, so the first member line
                // is indented nine spaces and later ones six. A public Foo with one public int
                // Count gives "public  class Foo\n{\n         public  int Count\n      {\n
                // }\n}".
                classCode += "\n{\n   ";

				foreach(UML.Core.Data.Attribute attribute  in cls.ClassData.Attributes)
				{
                    classCode += GernerateProperty(attribute);
				}

				foreach(Operation operation  in cls.ClassData.Operations)
				{
                    classCode += GernerateMethod(operation);
				}
				
			}
            classCode += "}";
			return classCode;
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="cls"></param>
        /// <param name="streamWriter"></param>
        public override void GenerateCode(Class cls, StreamWriter streamWriter)
		{
            _class = cls;
			
			// Same check as the string form; a blank name writes only the closing brace.
			if(this.Check())
			{
				switch (cls.ClassData.Visibility)
				{
					case Visibity.Private:
						streamWriter.Write("private  ");
						break;
					case Visibity.Protected:
						streamWriter.Write("protected  ");
						break;
					case Visibity.Public:
						streamWriter.Write("public  ");
						break;
				}
				streamWriter.Write("class ");
                // Unlike the string form, nothing is written after the opening brace, so every
                // member line carries only its own six-space indent.
                streamWriter.WriteLine(cls.Name); streamWriter.WriteLine("{");
				
				foreach(UML.Core.Data.Attribute attribute in cls.ClassData.Attributes)
				{
					GernerateProperty(attribute, streamWriter);
				}
				
				foreach(Operation operation in cls.ClassData.Operations)
				{
					this.GernerateMethod(operation, streamWriter);
				}
				
			}
			streamWriter.WriteLine("}");
            
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="streamWriter"></param>
        public override void GernerateProperty(UML.Core.Data.Attribute attribute, StreamWriter streamWriter)
		{
			switch (attribute.Visibility)
			{
				case Visibity.Public:
					streamWriter.Write("      public  ");
					break;
				case Visibity.Protected:
					streamWriter.Write("      protected  ");
					break;
				case Visibity.Private:
					streamWriter.Write("      private  ");
					break;
			}
			
			// Writes the declaration line followed by an empty brace pair; no get or set accessors
			// are emitted.
			streamWriter.Write(attribute.Type);
			streamWriter.Write(" ");
			streamWriter.WriteLine(attribute.Name);
			
			streamWriter.WriteLine("      {");
			streamWriter.WriteLine("      }");
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public override string GernerateProperty(UML.Core.Data.Attribute attribute)
		{
			string code = "";
			switch (attribute.Visibility)
			{
				case Visibity.Public:
					code += "      public  ";
					break;
				case Visibity.Protected:
					code += "      protected  ";
					break;
				case Visibity.Private:
					code += "      private  ";
					break;
			}
			
			code += attribute.Type;
			code += " ";
			code += attribute.Name;
			code += "\n      {";
			code += "\n      }\n";

			return code;
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="streamWriter"></param>
        public override void GernerateMethod(Operation operation, StreamWriter streamWriter)
		{
			switch (operation.Visibility)
			{
				case Visibity.Public:
					streamWriter.Write("      public  ");
					break;
				case Visibity.Protected:
					streamWriter.Write("      protected  ");
					break;
				case Visibity.Private:
					streamWriter.Write("      private  ");
					break;
			}
            // An empty or all-blank return type is written as "void".
            if (operation.ReturnType.Trim().Equals(""))
            {
                streamWriter.Write("void");
            }
			else
            {
                streamWriter.Write(operation.ReturnType);
            }
			streamWriter.Write(" ");
			streamWriter.Write(operation.Name);
			streamWriter.Write("(");
			// Every argument but the last is followed by a comma, and the last is written alone.
			// Two arguments give "int a,string b", and none give "()".
			for(int ix = 0 ; ix < operation.Arguments.Count - 1 ; ix ++)
			{
				streamWriter.Write(((Argument)operation.Arguments[ix]).Type);
				streamWriter.Write(" ");
				streamWriter.Write(((Argument)operation.Arguments[ix]).Name);
				streamWriter.Write(",");
			}

			if(operation.Arguments.Count > 0)
			{
				streamWriter.Write(((Argument)operation.Arguments[operation.Arguments.Count - 1]).Type);
				streamWriter.Write(" ");
				streamWriter.Write(((Argument)operation.Arguments[operation.Arguments.Count - 1]).Name);
			}
			
			streamWriter.WriteLine(")");
			streamWriter.WriteLine("      {");
			streamWriter.WriteLine("      }");
		}

        /// <summary>
        /// 生成代码
        /// </summary>
        /// <param name="operation"></param>
        /// <returns></returns>
        public override string GernerateMethod(Operation operation)
		{
			string code = "";
			switch (operation.Visibility)
			{
				case Visibity.Public:
					code += "      public  ";
					break;
				case Visibity.Protected:
					code += "      protected  ";
					break;
				case Visibity.Private:
					code += "      private  ";
					break;
			}
            if (operation.ReturnType.Trim().Equals(""))
            {
                code += "void";
            }
            else
            {
                code += operation.ReturnType;
            }
			code += " ";
			code += operation.Name;
			code += "(";

			foreach(Argument argument in operation.Arguments)
			{
				code += argument.Type;
				code += " ";
				code += argument.Name;
				code += ",";
			}
			// Each argument was followed by a comma, and TrimEnd removes the trailing one, so (int
			// a, string b) gives "int a,string b". With no arguments the text ends in "(", which
			// TrimEnd leaves alone.
			code = code.TrimEnd(',');
			code += ")";
			code += "\n      {";
			code += "\n      }\n";
			// The string ends with a newline after the closing brace, so the next member starts on
			// its own line.
			return code;
		}
		#endregion

		#region ISemanticCheck 成员

        /// <summary>
        /// 语义检查
        /// </summary>
        /// <returns></returns>
        public override bool Check()
		{
			//Class Name
			if(_class.Name.Trim().Equals(""))
				return false;

			// Only a class name that is empty or all whitespace fails; attributes and operations
			// are not checked.
			return true;
		}

		#endregion

    }

    /// <summary>
    /// Delphi代码生成的工厂类
    /// </summary>
    public class DelphiCodeGenerate : CodeGenerate
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DelphiCodeGenerate()
        {

        }
	}

    /// <summary>
    /// Java代码生成的工厂类
    /// </summary>
    public class JavaCodeGenerate : CodeGenerate
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public JavaCodeGenerate()
        {

        }
	}

    /// <summary>
    /// VB代码生成的工厂类
    /// </summary>
    public class VBCodeGenerate : CodeGenerate
	{
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public VBCodeGenerate()
        {

        }
    }
}
