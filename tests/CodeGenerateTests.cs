/*
 * Builds a Shape class in memory and checks the exact C# text the writer gives, both as a returned
 * string and written to a stream, then checks that CodeFactory hands out the expected writer and
 * reader types for each LanguageSorts value.
 */
using System;
using System.IO;

using UML.Code.CodeConverse;
using UML.Code.CodeGenerates;
using UML.Core.Data;
using UML.Core.Element;
using Xunit;

using Attribute = UML.Core.Data.Attribute;
using CodeFactory = UML.Code.CodeFactory;
using LanguageSorts = UML.Code.LanguageSorts;

namespace UML.CodeTests
{
	public class CodeGenerateTests
	{
		private static Class Shape()
		{
			Class cls = new Class();
			cls.Name = "Shape";
			cls.ClassData.Visibility = Visibity.Public;

			Attribute name = new Attribute();
			name.Name = "Title";
			name.Type = "string";
			name.Visibility = Visibity.Public;
			cls.ClassData.Attributes.Add(name);
			Attribute size = new Attribute();
			size.Name = "Size";
			size.Type = "int";
			size.Visibility = Visibity.Private;
			cls.ClassData.Attributes.Add(size);

			Operation move = new Operation();
			move.Name = "Move";
			move.ReturnType = "bool";
			move.Visibility = Visibity.Protected;
			foreach (string arg in new string[] { "x", "y" })
			{
				Argument argument = new Argument();
				argument.Name = arg;
				argument.Type = "int";
				move.Arguments.Add(argument);
			}
			cls.ClassData.Operations.Add(move);
			// Reset keeps the default blank return type, which the expected text shows as void.
			Operation reset = new Operation();
			reset.Name = "Reset";
			cls.ClassData.Operations.Add(reset);
			return cls;
		}

		private static string Write(CodeGenerate generate, Class cls)
		{
			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream);
			// A fixed "\n" line ending keeps the expected text the same on every platform, and the
			// flush below is needed because StreamWriter buffers.
			writer.NewLine = "\n";
			generate.GenerateCode(cls, writer);
			writer.Flush();
			return new StreamReader(new MemoryStream(stream.ToArray())).ReadToEnd();
		}

		[Fact]
		public void CsharpWriterGivesTheClassAsText()
		{
			// A new factory's default language is expected to give the C# writer.
			CodeGenerate generate = new CodeFactory().GetCodeGenerate();

			// The string form carries three extra spaces after the opening brace line and no final
			// line break, unlike the stream form below; each visibility word is followed by two
			// spaces.
			Assert.Equal("public  class Shape\n{\n   "
				+ "      public  string Title\n      {\n      }\n"
				+ "      private  int Size\n      {\n      }\n"
				+ "      protected  bool Move(int x,int y)\n      {\n      }\n"
				+ "      public  void Reset()\n      {\n      }\n"
				+ "}", generate.GenerateCode(Shape()));
			Assert.Equal("public  class Shape\n{\n"
				+ "      public  string Title\n      {\n      }\n"
				+ "      private  int Size\n      {\n      }\n"
				+ "      protected  bool Move(int x,int y)\n      {\n      }\n"
				+ "      public  void Reset()\n      {\n      }\n"
				+ "}\n", Write(generate, Shape()));
			Assert.Contains("public  void Reset()", new UML.Code.CsharpCodeProvide().GenerateCode(Shape()));
			// A class with a blank name gives only the closing brace.
			Assert.Equal("}", generate.GenerateCode(new Class()));
			Assert.Equal("}\n", Write(generate, new Class()));
		}

		[Theory]
		[InlineData(LanguageSorts.Csharp, typeof(CsharpCodeGenerate), typeof(CsharpCodeConverse))]
		[InlineData(LanguageSorts.Java, typeof(JavaCodeGenerate), typeof(JavaCodeConverse))]
		[InlineData(LanguageSorts.CPlusPlus, typeof(CPlusCodeGenerate), typeof(CPlusCodeConverse))]
		[InlineData(LanguageSorts.Delphi, typeof(DelphiCodeGenerate), typeof(DelphiCodeConverse))]
		[InlineData(LanguageSorts.VB, typeof(VBCodeGenerate), typeof(VbCodeConverse))]
		public void EachLanguageGetsItsWriterAndReader(LanguageSorts language, Type writer, Type reader)
		{
			CodeFactory factory = new CodeFactory();
			factory.CurrentLanguage = language;

			// IsType needs the exact type, so a subclass returned by the factory would fail.
			Assert.IsType(writer, factory.GetCodeGenerate());
			Assert.IsType(reader, factory.GetCodeConverse());
		}
	}
}
