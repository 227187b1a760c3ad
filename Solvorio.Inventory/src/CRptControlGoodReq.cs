/*
 * A goods-request control report row; Remain is QtyIn minus QtyOut plus Supply, for example 10 - 4
 * + 3 = 9.
 */
using Solvorio.Good;

namespace Solvorio.Inventory
{
	public class CRptControlGoodReq
	{
		public IGood Good { get; set; }
		public double QtyIn { get; set; }
		public double QtyOut { get; set; }
		public double Supply { get; set; }
		public double Remain { get => QtyIn - QtyOut + Supply; }
	}
}
