// Part of the rest of the UML tool (UML.Core): the files name this namespace in using lines only.
namespace UML.Core.Language
{
}
