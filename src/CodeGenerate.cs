/*
 * Reads a C# source file, removes its comments, finds class declarations with regular expressions
 * and turns each one into a UML Class whose methods and properties become Operations and
 * Attributes. LoadFile drives the flow: for each class match it creates the class tree node and
 * calls GenerateClass. GenerateClass cuts out the full class body through GetClassText, then calls
 * GenerateMethod and GenerateProperty on the matches inside that body. The steps share state
 * through fields: _className lets GenerateMethod spot constructors, _classCodeText carries the
 * body, and _classNode receives one child node per member, so it must be set before GenerateClass
 * runs.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

using UML.Core.Control;
using UML.Core.Data;
using UML.Core.Element;
using UML.Core.Workbench;

using Attribute = UML.Core.Data.Attribute;

namespace UML.Code
{
	/// <summary>
	/// Parses C# source with patterns, not a real parser, so nested types, generics and attributes
	/// are outside what the patterns accept.
	/// </summary>
	public class CodeGenerate: IGenerateClass, IGenerateMethod, IGenerateProperty
	{
		/// <summary>
		/// Body of the class being processed, cut out by GetClassText and then searched by
		/// GenerateClass for methods and properties; it is overwritten for each class.
		/// </summary>
		private string _classCodeText;
		//类命名
		private string _className;
		//文件的内容
		private string _fileText;
		//文件中的预处理
		private string _pretreatmentText;
		//匹配注释的正则表达式
		private string _remarkRegexText;
		//匹配类的正则表达式
		private string _classRegexText;
		//匹配方法的正则表达式
		private string _methodRegexText;
		//匹配属性的正则表达式
		private string _propertyRegexText;
		//匹配类的表达式
		private Regex _classRegex;
		//匹配方法的表达式
		private Regex _methodRegex;
		//匹配属性的表达式
		private Regex _propertyRegex;
		/// <summary>
		/// Tree node of the class currently being built; LoadFile replaces it for each class, and
		/// GenerateMethod and GenerateProperty append member nodes to it.
		/// </summary>
		private TreeNode _classNode;

		//构造
		public CodeGenerate()
		{
			//这个表达式匹配注释
			// A string literal is matched too and put back, so a // inside it is kept.
			_remarkRegexText = @"(""(?:\\.|[^""\\\n])*"")|(?:/\*(?:.|\n)*?\*/)|//.*";

			//这个表达式匹配类
			_classRegexText = @"(?<Visibility>public|seal|private|protected|)\s+\n*
									(?<abstract>abstract|sealed|new|)\s*\n*
									class\s+\n*(?<classname>\w+)\s*\n*
									(?::\s*\n*\w+(?:\.\w+)*\s*\n*(?:,\s*\n*\w+)*)?\s*\n*
									\{
									(?:.|\n)*?
									\}";
			
			//这个表达式匹配方法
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
			//这个表达式匹配属性
			_propertyRegexText = @"(?<Visibility>public|seal|private|protected|)\s*\n*
									(?<override>override|virtual|)\s*\n*
									(?:\w+\.)*(?<type>\w+)\s*\n*(?<propertyname>\w+)\s*\n*
									\{\s*\n*(?:(?:get\s*\n*\{(?:.|\n)*?\})|(?:set\s*\n*\{
									(?:.|\n)*?\}))\s*\n*\}";
			
			// IgnorePatternWhitespace makes the layout spaces and line breaks inside the patterns
			// insignificant, so real whitespace in the source is matched only by the \s and \n
			// tokens.
			RegexOptions opt = (RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
			_classRegex = new Regex(_classRegexText, opt);
			_methodRegex = new Regex(_methodRegexText, opt);
			_propertyRegex = new Regex(_propertyRegexText, opt);
			
		}
		
		public void LoadFile(string path)
		{
			//检查文件是否存在
			if (File.Exists(path))
			{
				using(StreamReader read = File.OpenText(path))
				{
					//读取所有文件内容
					_fileText = read.ReadToEnd();
					Factory.GetFacorty().WriteLine(_fileText);
					//创建忽略注释的正则表达式对象
					RegexOptions opt = (RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
					Regex remarRegex = new Regex(_remarkRegexText, opt);
					//使用预处理正则表达式来删除注释，进行预处理
					_pretreatmentText = remarRegex.Replace(_fileText, "$1");
					//预处理后，匹配所有的类定义
					MatchCollection mc = _classRegex.Matches(_pretreatmentText);
					foreach (Match match in mc)
					{
						_classNode = new TreeNode();
						Class cls = GenerateClass(match);
						_classNode.Tag = cls;
						_classNode.Text = cls.Name;
						cls.TreeNode = _classNode;
						// The class node is added beside the active canvas's own tree node, under
						// that node's parent.
						Factory.GetFacorty().ActiveCanVas.CanvasData.TreeNode.Parent.Nodes.Add(_classNode);
						ElementShell shell = new ElementShell(cls);
						// Every imported class shell is placed at the same point, 100,100.
						shell.Location = new Point(100, 100);
						shell.CanVas = Factory.GetFacorty().ActiveCanVas;
						Factory.GetFacorty().ActiveCanVas.CanvasData.ShellList.Add(shell);
					}
					
				}
			}
			else
			{
				Factory.GetFacorty().WriteLine("The "+path+" File not exist");
			}
		}

		/// <summary>
		/// Walks from start to the first '{' and counts nesting until it closes, e.g. "class A {
		/// void f() { } }" ends at the last '}'. The class regex stops at the first '}' so it
		/// cannot give the full body. If braces never balance, the class runs to the end of the
		/// text.
		/// </summary>
		private void GetClassText(int start)
		{
			bool beginflag=false;
			int count=0;
			// length counts every character from start through the first '{' and on through its
			// matching '}', so Substring(start, length) includes both braces; e.g. "class A{}" at
			// start 0 gives length 9.
			int length=0;
			_classCodeText = _pretreatmentText.Substring(start);
			for (int i=start;i<_pretreatmentText.Length;i++)
			{
				if(!beginflag)
				{
					if(_pretreatmentText[i].Equals('{'))
					{
						beginflag=true;
						count=1;
					}
					length++;
				}
				else
				{
					length++;
					if(_pretreatmentText[i].Equals('{'))
						count++;
					if(_pretreatmentText[i].Equals('}'))
						count--;
                    if (count == 0)
                    {
                        _classCodeText = _pretreatmentText.Substring(start, length);
                        Console.WriteLine(_classCodeText);
                        break;
                    }
				}
			}
		}

		public Class GenerateClass (System.Text.RegularExpressions.Match match)
		{
			Class cls=new Class();
			Stereotype stereotype=new Stereotype();
			stereotype.Init("Class");
			cls.StereoType=stereotype;
			cls.ClassData.Name=match.Groups["classname"].Value;
			_className=cls.ClassData.Name;
			// An empty Visibility capture leaves the class's default visibility untouched; any
			// word other than public or protected maps to Private.
			if(match.Groups["Visibility"].Value.Trim()!="")
			{
				switch (match.Groups["Visibility"].Value)
				{
					case "public":cls.ClassData.Visibility=Visibity.Public;break;
					case "protected":cls.ClassData.Visibility=Visibity.Protected;break;
					default:cls.ClassData.Visibility=Visibity.Private;break;
				}
			}
			// The match index is where the declaration begins, so the body is re-cut from there
			// with full brace balancing.
			GetClassText(match.Index);
			MatchCollection mcoll = _methodRegex.Matches(_classCodeText);
			//处理方法的生成
			foreach (Match m in mcoll)
			{
				cls.ClassData.Operations.Add(GenerateMethod(m));
			}
			//处理属性的生成
			MatchCollection mcollpro = _propertyRegex.Matches(_classCodeText);
			foreach (Match m in mcollpro)
			{
				cls.ClassData.Attributes.Add(GenerateProperty(m));
			}
			return cls;
		}

		public Operation GenerateMethod(System.Text.RegularExpressions.Match match)
		{
			Operation oper = new Operation();
			// For a constructor such as "public Foo(int x)" the pattern needs a word before the
			// name, so it captures "public" as returntype and leaves Visibility empty; this is why
			// the switch below reads returntype and why no ReturnType is set.
			if (match.Groups["methodName"].Value.Equals(_className))
			{
				//站为构造函数
				switch (match.Groups["returntype"].Value)
				{
					case "public":	oper.Visibility=Visibity.Public;break;
					case "protected":oper.Visibility=Visibity.Protected;break;
					default:oper.Visibility=Visibity.Private;break;
				}
				oper.Name=match.Groups["methodName"].Value;
				if (match.Groups["ArgType"].Captures.Count>=1)
				{
					int count=0;
					// ArgType and ArgName captures arrive in source order, so the i-th type pairs
					// with the i-th name: "int a, string b" gives int a and string b.
					foreach (Capture c in match.Groups["ArgType"].Captures)
					{
						Argument arg=new Argument();
						arg.Type=c.Value;
						arg.Name=match.Groups["ArgName"].Captures[count].Value;
						oper.Arguments.Add(arg);
						count++;
					}
				}
			}
			else
			{
				// Here an empty Visibility, as for a method with no modifier, falls through to
				// Private.
				switch (match.Groups["Visibility"].Value)
				{
					case "public":	oper.Visibility=Visibity.Public;break;
					case "protected":oper.Visibility=Visibity.Protected;break;
					default:oper.Visibility=Visibity.Private;break;
				}
				oper.Name=match.Groups["methodName"].Value;
				oper.ReturnType=match.Groups["returntype"].Value;
				if (match.Groups["ArgType"].Captures.Count>=1)
				{
					int count=0;
					foreach (Capture c in match.Groups["ArgType"].Captures)
					{
						Argument arg=new Argument();
						arg.Type=c.Value;
						arg.Name=match.Groups["ArgName"].Captures[count].Value;
						oper.Arguments.Add(arg);
						count++;
					}
				}
			}
			// The member node gets only a Tag and is attached to the current _classNode, which
			// LoadFile must already have set.
			TreeNode node=new TreeNode();
			node.Tag=oper;
			oper.TreeNode=node;
			_classNode.Nodes.Add(node);
			return oper;

		}

		public Attribute GenerateProperty(System.Text.RegularExpressions.Match match)
		{
			Attribute attr=new Attribute();
			if(match.Groups["Visibility"].Value.Trim()!="")
			{
				switch (match.Groups["Visibility"].Value)
				{
					case "public":attr.Visibility=Visibity.Public;break;
					case "protected":attr.Visibility=Visibity.Protected;break;
					default:attr.Visibility=Visibity.Private;break;
				}
			}
			// The property pattern accepts a body with exactly one get or set accessor block; the
			// type and name are the two words before its opening brace.
			attr.Type=match.Groups["type"].Value;
			attr.Name=match.Groups["propertyname"].Value;
			TreeNode node=new TreeNode();
			node.Tag=attr;
			attr.TreeNode=node;
			_classNode.Nodes.Add(node);
			return attr;
		}

	}
}
