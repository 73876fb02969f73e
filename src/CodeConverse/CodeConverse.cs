/*
 * Parses source text into the UML model with regular expressions. The base class loads a file,
 * strips its comments, finds class declarations and builds a Class for each through the virtual
 * GenerateClass. Language subclasses supply the patterns and the Generate overrides, but only the
 * C# subclass overrides them; the others inherit the empty base versions. The shared fields carry
 * state through one parse. _classNode is set before GenerateClass so that GenerateMethod and
 * GenerateProperty can hang their nodes under it, and _className lets GenerateMethod spot
 * constructors. When a canvas is active, each parsed class is also placed on it as a shell.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using UML.Core.Element;
using UML.Core.Data;
using UML.Core.Control;
using UML.Core.Workbench;
using UML.Core.Workbench.GraphWidget;
using UML.Core.Data.MetaObject;
using UML.Core.Language;

namespace UML.Code.CodeConverse
{
	/// <summary>
	/// 代码到对象模型的转化，静态正则表达式判断
	/// 添加了继承类型关系的判断，只有两种情况，主要是为了C#语言，当继承基类的时候
	/// 需要添加一个冒号，其他的情况都在Class语句正则表达式中考虑进去了,包含几种情况
	/// 这个类，只负责从代码到对象的转化工作
	/// 代码到对象模型转化的工厂
	/// </summary>
	public abstract class CodeConverse : IGenerateClass, IGenerateMethod, IGenerateProperty
	{
		
		/// <summary>
		/// Code of the class currently being read, cut out by counting braces.
		/// </summary>
		protected string _classCodeText;
		protected string _className;
		protected string _fileText;
		/// <summary>
		/// File text with comments removed. All class matching and cutting run on this text, so
		/// indexes from _classRegex refer into it.
		/// </summary>
		protected string _pretreatmentText;

		protected string _remarkRegexText;
		protected string _classRegexText;
		protected string _methodRegexText;
		protected string _propertyRegexText;

		protected Regex _classRegex;
		protected Regex _methodRegex;
		protected Regex _propertyRegex;

		protected TreeNode _classNode;
       

        /// <summary>
        /// Calls the virtual InitRegex, so a subclass override runs before that subclass's own
        /// constructor body and the regexes are ready once construction ends.
        /// </summary>
        public CodeConverse()
        {
            this.InitRegex();
        }

		/// <summary>
		/// 初始化正则表达式
		/// </summary>
		public virtual void InitRegex()
		{
		}

		/// <summary>
		/// 从指定文件读取文本
		/// </summary>
		/// <param name="path">文件路径</param>
		public void LoadFile(string path)
		{
			// A missing file is reported in the output, and nothing is parsed.
			if(!File.Exists(path))
			{
				Factory.GetFacorty().WriteLine("The " + path + " File not exist");
				return;
			}
			using (System.IO.StreamReader thisReader = File.OpenText(path))
			{
				_fileText = thisReader.ReadToEnd();
				Factory.GetFacorty().WriteLine(_fileText);
				//预处理
				Regex remarkRegex = new Regex(_remarkRegexText,(RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
				// With "$1", a matched string literal is put back unchanged, while a comment, for
				// which group 1 is empty, is replaced with nothing.
				_pretreatmentText = remarkRegex.Replace(_fileText,"$1");
				//遍历
				MatchCollection classMatches = _classRegex.Matches(_pretreatmentText);
				
				
				foreach(Match RegexNext in classMatches)
				{
					// Must be set before GenerateClass, because its method and property steps add
					// their nodes to this field.
					_classNode = new TreeNode();
					Class thisClass = this.GenerateClass(RegexNext);

					_classNode.Tag = thisClass;
					_classNode.Text = thisClass.Name;
					thisClass.TreeNode = _classNode;

					if(Factory.GetFacorty().ActiveCanVas != null)
					{
						// The class node goes into the parent of the active canvas's own tree
						// node, as a sibling of it.
						Factory.GetFacorty().ActiveCanVas.CanvasData.TreeNode.Parent.Nodes.Add(_classNode);
					
						// Each class gets a shell at (100,100), linked to the class and to the
						// canvas so the canvas can draw it.
						ElementShell shell = new ElementShell(thisClass);
						shell.Location = new System.Drawing.Point(100,100);
						thisClass.ShellList.Add(shell);
						shell.CanVas = Factory.GetFacorty().ActiveCanVas;
						Factory.GetFacorty().ActiveCanVas.CanvasData.ShellList.Add(shell);

					}
	                
				}
			}
		}
		#region IGenerateClass 成员

		/// <summary>
		/// 转换
		/// </summary>
		public virtual Class GenerateClass(Match match)
		{
			// Base default, inherited by the languages that don't override it.
			return null;
		}

		#endregion

		#region IGenerateMethod 成员

		public virtual Operation GenerateMethod(Match match)
		{
			return null;
		}

		#endregion

		#region IGenerateProperty 成员

		public virtual UML.Core.Data.Attribute GenerateProperty(Match match)
		{
			return null;
		}

		#endregion

	}

	/// <summary>
	/// C++代码到对象模型的转换
	/// </summary>
	public class CPlusCodeConverse : CodeConverse
	{
		public CPlusCodeConverse()
		{
		}
	}

	/// <summary>
	/// Csharp代码到对象模型的转换
	/// </summary>
	public class CsharpCodeConverse : CodeConverse
	{
		public CsharpCodeConverse()
        {
        }

		/// <summary>
		/// 初始化正则表达式
		/// </summary>
		public override void InitRegex()
		{
			// Removes both block comments (spanning lines, matched lazily) and line comments up to
			// the end of the line.
			// A string literal is matched too and put back, so a // inside it is kept.
			_remarkRegexText = @"(""(?:\\.|[^""\\\n])*"")|(?:/\*(?:.|\n)*?\*/)|//.*";
			// With IgnorePatternWhitespace, the line breaks and tabs inside these verbatim
			// patterns are ignored, and only the explicit \s and \n match whitespace. The empty
			// last alternative makes the visibility optional, and an optional ": Base, I1" list
			// may follow the name. The body stops at the first closing brace, so a match doesn't
			// cover a whole class; GetClassText recounts the braces.
			_classRegexText = @"(?<Visibility>public|seal|private|protected|)\s+\n*
									(?<abstract>abstract|sealed|new|)\s*\n*
									class\s+\n*(?<classname>\w+)\s*\n*
									(?::\s*\n*\w+(?:\.\w+)*\s*\n*(?:,\s*\n*\w+)*)?\s*\n*
									\{
									(?:.|\n)*?
									\}";
			// The parameter list may be empty. ArgType and ArgName are repeated groups, so each
			// holds one capture per parameter, in order.
			_methodRegexText = @"(?<Visibility>public|seal|private|protected|)\s*\n*
									(?<override>override|virtual|)\s*\n*
									(?:\w+\.)*(?<returntype>\w+)\s+\n*
									(?<methodName>\w+)\s*\n*
									\(\s*\n*
									(?:(?:\w+\.)*(?<ArgType>\w+)\s+\n*
									(?<ArgName>\w+)\s*\n*
									(?:(?:,\s*\n*(?:\w+\.)*(?<ArgType>\w+)\s+\n*(?<ArgName>\w+)\s*\n*))*)?
									\s*\n*
									\)
									\s*\n*
									(?::\s*\n*base\s*\n*\((?:.|\n)*?\))?
									\s*\n*
									\{
									(?:.|\n)*?
									\}";

			// A property match needs a type, a name and braces holding one get block or one set
			// block, each body ending at the first closing brace after it.
			_propertyRegexText = @"(?<Visibility>public|seal|private|protected|)\s*\n*
									(?<override>override|virtual|)\s*\n*
									(?:\w+\.)*(?<type>\w+)\s*\n*(?<propertyname>\w+)\s*\n*
									\{\s*\n*(?:(?:get\s*\n*\{(?:.|\n)*?\})|(?:set\s*\n*\{
									(?:.|\n)*?\}))\s*\n*\}";

			// IgnoreCase applies to the keywords too, so "Public" or "CLASS" still match.
			_classRegex = new Regex(_classRegexText,(RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
			_methodRegex = new Regex(_methodRegexText,(RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
			_propertyRegex = new Regex(_propertyRegexText,(RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace));
		}

		#region IgenerateClass 成员

		/// <summary>
		/// 从指定位置开始，按大括号配对截取类的代码
		/// </summary>
		private void GetClassText(int start)
		{
			// beginflag turns true at the first '{', and from then on coefficent is the brace
			// depth. length counts every character from start, including the text before that
			// brace.
			bool beginflag = false;
			int coefficent=0;
			int length=0;
			// Fallback for when the braces never balance: the rest of the text from start.
			_classCodeText = _pretreatmentText.Substring(start);
			for(int i=start;i<_pretreatmentText.Length;i++)
			{
				if(!beginflag)
				{
					if(_pretreatmentText[i].Equals('{'))
					{
						beginflag = true;
						coefficent = 1;
					}
					length++;
				}
				else
				{
					length++;
					if(_pretreatmentText[i].Equals('{'))
						coefficent++;
					if(_pretreatmentText[i].Equals('}'))
						coefficent--;
					// Example: scanning "class A { void F() { } } x" from 0, the depth goes 1, 2,
					// 1 and reaches 0 on the last '}', so the cut is "class A { void F() { } }".
					if(coefficent==0)
					{
						_classCodeText = _pretreatmentText.Substring(start,length);
						Console.WriteLine(_classCodeText);
						break;
					}
				}
			}
		}

		/// <summary>
		/// 转换
		/// </summary>
		public override Class GenerateClass(Match match)
		{
			Class thisClass = new Class();
			Stereotype stereotype = new Stereotype();
			stereotype.Init("Class");
			thisClass.StereoType = stereotype;
			thisClass.ClassData.Name = match.Groups["classname"].Value;
			// Kept so that GenerateMethod can tell constructors from other methods.
			_className = thisClass.ClassData.Name;

			// An empty visibility leaves the class's default untouched; "seal" and "private" both
			// fall to Private.
			if(match.Groups["Visibility"].Value.Trim() != "")
			{
				switch(match.Groups["Visibility"].Value)
				{
					case "public":
						thisClass.ClassData.Visibility = Visibity.Public;
						break;
					case "protected":
						thisClass.ClassData.Visibility = Visibity.Protected;
						break;
					default:
						thisClass.ClassData.Visibility = Visibity.Private;
						break;
				}
			}

			// The regex match stops at the first '}', so the full class text is recut from the
			// match start before methods and properties are searched in it.
			GetClassText(match.Index);

			// Method nodes are added to _classNode before property nodes, so they come first in
			// the tree.
			MatchCollection methodMatches = _methodRegex.Matches(_classCodeText);
			foreach(Match methodMatch in methodMatches)
			{
				thisClass.ClassData.Operations.Add(this.GenerateMethod(methodMatch));
			}

			MatchCollection propertyMatches = _propertyRegex.Matches(_classCodeText);
			foreach(Match propertyMatch in propertyMatches)
			{
				thisClass.ClassData.Attributes.Add(this.GenerateProperty(propertyMatch));
			}

			return thisClass;
		}

		#endregion

		#region IGenerateMethod 成员

		public override Operation GenerateMethod(Match match)
		{
			Operation operation = new Operation();
			// For a constructor such as "public Foo(int a)", the pattern can't fill both
			// returntype and methodName after taking "public" as visibility. It backtracks,
			// leaving Visibility empty and putting "public" in returntype. That is why this branch
			// reads the visibility from returntype and leaves ReturnType unset.
			if(match.Groups["methodName"].Value.Equals(_className))
			{
				//构造函数
				switch(match.Groups["returntype"].Value)
				{
					case "public":
						operation.Visibility = Visibity.Public;
						break;
					case "protected":
						operation.Visibility = Visibity.Protected;
						break;
					default:
						operation.Visibility = Visibity.Private;
						break;
				}
				operation.Name = match.Groups["methodName"].Value;
				if(match.Groups["ArgType"].Captures.Count >= 1)
				{
					int index = 0;
					// ArgType and ArgName captures line up by position. For "(int a, string b)",
					// capture 0 pairs int with a and capture 1 pairs string with b. Only the last
					// segment of a dotted type is kept.
					foreach(Capture argType in match.Groups["ArgType"].Captures)
					{
						Argument argument = new Argument();
						argument.Type = argType.Value;
						argument.Name = match.Groups["ArgName"].Captures[index].Value;
						operation.Arguments.Add(argument);
						index++;
					}
				}
			}
			else
			{
				// Any visibility other than "public" or "protected", including none, becomes
				// Private.
				switch(match.Groups["Visibility"].Value)
				{
					case "public":
						operation.Visibility = Visibity.Public;
						break;
					case "protected":
						operation.Visibility = Visibity.Protected;
						break;
					default:
						operation.Visibility = Visibity.Private;
						break;
				}
				operation.Name = match.Groups["methodName"].Value;
				operation.ReturnType = match.Groups["returntype"].Value;
				if(match.Groups["ArgType"].Captures.Count >= 1)
				{
					int index = 0;
					foreach(Capture argType in match.Groups["ArgType"].Captures)
					{
						Argument argument = new Argument();
						argument.Type = argType.Value;
						argument.Name = match.Groups["ArgName"].Captures[index].Value;
						operation.Arguments.Add(argument);
						index++;
					}
				}
			}

			// The operation's node goes under the class node that LoadFile set, with Tag and
			// TreeNode linking node and model.
			TreeNode methodNode = new TreeNode();
			methodNode.Tag = operation;
			operation.TreeNode = methodNode;
			_classNode.Nodes.Add(methodNode);
			return operation;
		}

		#endregion

		#region IGenerateProperty 成员

		public override UML.Core.Data.Attribute GenerateProperty(Match match)
		{
			UML.Core.Data.Attribute attribute = new UML.Core.Data.Attribute();
			// An empty visibility leaves the attribute's default untouched.
			if(match.Groups["Visibility"].Value.Trim() != "")
			{
				switch(match.Groups["Visibility"].Value)
				{
					case "public":
						attribute.Visibility = Visibity.Public;
						break;
					case "protected":
						attribute.Visibility = Visibity.Protected;
						break;
					default:
						attribute.Visibility = Visibity.Private;
						break;
				}
			}
			// For "System.String Name", the dotted prefix is skipped and the type is "String".
			attribute.Type = match.Groups["type"].Value;
			attribute.Name = match.Groups["propertyname"].Value;

			TreeNode propertyNode = new TreeNode();
			propertyNode.Tag = attribute;
			attribute.TreeNode = propertyNode;
			_classNode.Nodes.Add(propertyNode);
			return attribute;
		}

		#endregion
	}

	/// <summary>
	/// Delphi代码到对象模型的转换
	/// </summary>
	public class DelphiCodeConverse : CodeConverse
	{
		public DelphiCodeConverse()
		{
		}
	}

	/// <summary>
	/// Java代码到对象模型的转换
	/// </summary>
	public class JavaCodeConverse : CodeConverse
	{
		public JavaCodeConverse()
		{
		}
	}

	/// <summary>
	/// VB代码到对象模型的转换
	/// </summary>
	public class VbCodeConverse : CodeConverse
	{
		public VbCodeConverse()
		{
		}
	}
}
