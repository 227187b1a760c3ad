/*
 * Declares a persisted transfer record that links export and import IDs by class name, with
 * ImportDataItem as the import form.
 */
using Solvorio.Common;

namespace Solvorio.Kernel
{
	public abstract class TransferDataItem : CPersistable
	{
		public TransferData TransferData { get; set; }
		public int ExportID { get; set; }
		public int ImportID { get; set; }
		public string ClassName { get; set; }
	}

	public class ImportDataItem : TransferDataItem
	{
		public ImportDataItem() { }
	}

}
