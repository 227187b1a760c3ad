/*
 * Numbers the actions of a data transfer, with Cancel set apart at -1.
 */
namespace Solvorio.Kernel
{
    public enum ETrasferDataAction
	{
		Preview = 0,
		Save = 1, 
		GenerateGenlds = 2, 
		Cancel = -1
	}

}
