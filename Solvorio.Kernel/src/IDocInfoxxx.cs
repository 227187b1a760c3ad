/*
 * Declares only a document-type condition builder, whose alias parameter defaults to "{0}".
 */
namespace Solvorio.Kernel
{
    public interface IDocInfoxxx
	{
		string GetDocTypeCondition(string aliad = "{0}");
	}
}
