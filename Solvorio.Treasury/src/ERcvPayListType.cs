/*
 * String constants that name list kinds, where each constant's value equals its own name.
 */
namespace Solvorio.Treasury
{
	public static class ERcvPayListType
	{
		public const string Master = "Master";
		public const string Method = "Method";
		public const string RcvMethod = "RcvMethod";
		public const string PayMethod = "PayMethod";
		public const string RcvSbj = "RcvSbj";
		public const string PaySbj = "PaySbj";
	}
}
