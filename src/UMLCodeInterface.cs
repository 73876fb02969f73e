/*
 * Declares the contracts between UML model elements and code. IGenerateClass, IGenerateMethod and
 * IGenerateProperty turn regex matches into Class, Operation and Attribute objects.
 * IGenerateClassCode and the Gernerate interfaces go the other way and turn model objects into
 * code text. ISemanticCheck supplies a parameterless validity test.
 */
using UML.Core.Element;
using UML.Core.Control;
using UML.Core.Data;


namespace UML.Code
{
	/// <summary>
	/// 产生类代码接口
	/// </summary>
	public interface IGenerateClassCode
	{
		//产生类代码方法
		string GenerateCode(Class cls);
	}

	/// <summary>
	/// 属性检查接口
	/// </summary>
	public interface ISemanticCheck
	{
		//检查方法
		bool Check();		
	}

	public interface IGenerateClass
	{
		//方法声明
        UML.Core.Element.Class GenerateClass(System.Text.RegularExpressions.Match match);
	}

	public interface IGenerateMethod
	{
        UML.Core.Data.Operation GenerateMethod(System.Text.RegularExpressions.Match match);
	}

	public interface IGeneratePropertyCode
	{
		string GernerateProperty(UML.Core.Data.Attribute attribute);
	}

	public interface IGenerateMethodCode
	{
		string GernerateMethod(UML.Core.Data.Operation operation);
	}

	public interface IGenerateProperty
	{
        UML.Core.Data.Attribute GenerateProperty(System.Text.RegularExpressions.Match match);
	}
}
