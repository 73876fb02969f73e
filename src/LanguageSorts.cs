/*
 * Names five target languages as enum values, numbered from zero in the order listed.
 */
namespace UML.Code
{
	public enum LanguageSorts
	{
		Csharp,
		Java,
		CPlusPlus,
		Delphi,
		VB
	}
}
