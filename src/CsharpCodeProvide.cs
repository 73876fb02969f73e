/*
 * Turns a UML Class back into C# skeleton text. GenerateCode keeps the class in _class so that the
 * parameterless Check can test it. It then writes the class header, each attribute as a type and
 * name with an empty brace block, and each operation as a signature with an empty body.
 */
using System;

using UML.Core.Control;
using UML.Core.Data;
using UML.Core.Element;

using Attribute = UML.Core.Data.Attribute;

namespace UML.Code
{
	public class CsharpCodeProvide  : IGenerateClassCode ,ISemanticCheck 
	{
		Class _class;

		public CsharpCodeProvide()
		{}

		public string GenerateCode(Class cls)
		{
			// Check reads this field, so it must be set before Check runs.
			_class=cls;
			if(Check())
			{
				string code="";
				switch (cls.ClassData.Visibility)
				{
					case Visibity.Private:code+="private  ";break;
					case Visibity.Protected:code+="protected  ";break;
					case Visibity.Public:code+="public  ";break;
				}
                code += "class ";
				code+=cls.Name;
				code+="\n{\n   ";
				foreach(Attribute attr in cls.ClassData.Attributes)
				{
					switch (attr.Visibility)
					{
						case Visibity.Public:code+="      public  ";break;
						case Visibity.Protected:code+="      protected  ";break;
						case Visibity.Private:code+="      private  ";break;
						default:break;
					}
					code+=attr.Type;
					code+=" ";
					code+=attr.Name;
					code+="\n      {";
					code+="\n      }\n";
				}
				foreach (Operation oper in cls.ClassData.Operations)
				{
					switch (oper.Visibility)
					{
						case Visibity.Public:code+="    public  ";break;
						case Visibity.Protected:code+="    protected  ";break;
						case Visibity.Private:code+="    private  ";break;
					}
					// An empty or blank ReturnType, as for imported constructors, is written as
					// void.
					code+=oper.ReturnType.Trim().Equals("") ? "void" : oper.ReturnType;
					code+=" ";
					code+=oper.Name;
					code+="(";
					foreach (Argument arg in oper.Arguments)
					{
						code+=arg.Type;
						code+=" ";
						code+=arg.Name;
						code+=",";
					}
					// Each argument is followed by a comma and the final comma is trimmed: int
					// a,string b, becomes int a,string b.
					code=code.TrimEnd(new char[]{','});
					code+=")";
					code+="\n      {";
					code+="\n      }\n";
				}
				code+="}";
				return code;
			}
            return null;
		}

		public bool Check()
		{
			if(_class.Name.Trim().Equals(""))
				return false;
			return true;
		}
	}
}
