/*
 * Fixes the integer codes of transfer data file states, from NotSent at 0 to Succeed at 4, each
 * with Persian display text in a DescriptionAttribute.
 */
using System.ComponentModel;

namespace Solvorio.Kernel
{
    public enum ETransferDataFileStatus
	{
		[Description("ارسال نشده")] NotSent = 0,
		[Description("ارسال شده")] Sent= 1,
		[Description("باطل شده")] Idle = 2,
		[Description("خوانده شده ناموفق")] Failed = 3,
		[Description("خوانده شده موفق")] Succeed = 4
	}

}
