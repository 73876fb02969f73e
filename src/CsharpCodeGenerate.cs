/*
 * Declares an empty class with only a parameterless constructor and no members.
 */
namespace UML.Code
{
	public class CsharpCodeGenerate
	{
		public CsharpCodeGenerate()
		{
		}
	}
}
