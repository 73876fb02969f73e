/*
 * Picks the code generator and the code converter for the chosen language. Both getters build a
 * new object on every call by switching on CurrentLanguage. C++, Java, VB and Delphi map to their
 * own classes, and any other value falls to the C# class.
 */
using UML.Code.CodeConverse;
using UML.Code.CodeGenerates;

namespace UML.Code
{
	/// <summary>
	/// 用于生产代码的工厂类
	/// </summary>
	public class CodeFactory
	{
		public CodeFactory()
		{
			
		}

		/// <summary>
		/// Read on each GetCodeGenerate or GetCodeConverse call, so changing it only affects later
		/// calls.
		/// </summary>
		private LanguageSorts language;
		/// <summary>
		/// 当前代码生成的语言
		/// </summary>
		public UML.Code.LanguageSorts CurrentLanguage
		{
			get{return language;}
			set{language = value;}
		}

        /// <summary>
        /// 获取语言生成的工厂
        /// </summary>
        /// <returns></returns>
		public CodeGenerates.CodeGenerate GetCodeGenerate()
		{
			CodeGenerates.CodeGenerate codeGenerate;
			switch(language)
			{
				case LanguageSorts.CPlusPlus:
					codeGenerate = new CPlusCodeGenerate();
					break;
				case LanguageSorts.Java:
					codeGenerate = new JavaCodeGenerate();
					break;
				case LanguageSorts.VB:
					codeGenerate  = new VBCodeGenerate();
					break;
				case LanguageSorts.Delphi:
					codeGenerate  = new DelphiCodeGenerate();
					break;
				// Any value not listed above lands here and gets the C# generator.
				default:
					codeGenerate  = new CodeGenerates.CsharpCodeGenerate();
					break;


			}
			return codeGenerate;
		}

        /// <summary>
        /// 获取语言装换的工厂
        /// </summary>
        /// <returns></returns>
		public CodeConverse.CodeConverse GetCodeConverse()
		{
			CodeConverse.CodeConverse codeComprehend;
			switch(language)
			{
				case LanguageSorts.CPlusPlus:
					codeComprehend = new CPlusCodeConverse();
					break;
				case LanguageSorts.Java:
					codeComprehend = new JavaCodeConverse();
					break;
				case LanguageSorts.VB:
					codeComprehend  = new VbCodeConverse();
					break;
				case LanguageSorts.Delphi:
					codeComprehend  = new DelphiCodeConverse();
					break;
				// Same fallback as GetCodeGenerate: any unlisted language gets the C# converter.
				default:
					codeComprehend  = new CsharpCodeConverse();
					break;
			}
			return codeComprehend;
		}
    }
}
