/// <summary>
/// Carries two remaining-balance values, Remain1 and Remain2, for the item identified by SubSbID.
/// </summary>
public class CAccAdjustItem
{
    public double Remain2 { get; set; }
    public double Remain1 { get; set; }
    public int SubSbID { get; set; }
}
