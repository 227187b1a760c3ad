using System.ComponentModel;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Members are in pipeline order and numbered implicitly from zero, so inserting one in the
    /// middle shifts every later stored or compared value.
    /// </summary>
    public enum ETransferDataProgressStatus
	{
		[Description("Not prepared")] NotInitialized,
		[Description("Generating sqls")] GeneratingSqls,
		[Description("Loading objects")] LoadingObjects, 
		[Description("Loading dependencies")] LoadingDependencies,
		[Description("Loading preview")] LoadingPreview,
		/// <summary>
		/// Members without a Description attribute show their own name wherever the description is
		/// read.
		/// </summary>
		Preview,
		[Description("Checking dependencies")] CheckingDependencies,
		Serializing, 
		[Description("Deleting old docs")] DeletingOldDocs, 
		Validating, 
		Prepared, 
		Saving, 
		Committing,
		[Description("Generating genlds")] GeneratingGenlds,
		Done,
		// The names the steps' guards use: New = nothing loaded yet, Previewed = a preview has
		// finished, Committed = the import has been saved and may be committed.
		New = NotInitialized, Previewed = Preview, Committed = Saving
	}

}
