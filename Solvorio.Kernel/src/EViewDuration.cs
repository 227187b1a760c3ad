/*
 * Defines the period lengths a view can span, from Yearly at 0 to Daily at 3, each with Persian
 * display text.
 */
using System.ComponentModel;

namespace Solvorio.Kernel
{
    public enum EViewDuration
	{
		[Description("سالانه")] Yearly = 0, 
		[Description("ماهانه")] Monthly = 1,
		[Description("هفتگي")] Weekly = 2, 
		[Description("روزانه")] Daily = 3, 
	}
}
