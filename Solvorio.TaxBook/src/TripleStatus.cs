namespace Solvorio.TaxBook
{
    /// <summary>
    /// A filter of the TTMS lists that may be left unset: Nan takes both, False and True one side.
    /// </summary>
    public enum TripleStatus
    {
        Nan = -1,
        False = 0,
        True = 1
    }
}
