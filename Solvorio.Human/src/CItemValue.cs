namespace Solvorio.Human
{
    /// <summary>
    /// An item with its value in one pay row.
    /// </summary>
    public class CItemValue
    {
        public CBaseItem BaseItem { get; set; }
        public double Value { get; set; }
    }
}
