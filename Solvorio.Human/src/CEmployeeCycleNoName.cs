namespace Solvorio.Human
{
    /// <summary>
    /// A pay row for pick lists: its ID with the employee's number and name.
    /// </summary>
    public class CEmployeeCycleNoName : CEmployeeNoName
    {
        public CEmployeeCycleNoName(int xID, int xEmployeeNo, string xFName, string xLName)
            : base(xID, xEmployeeNo, xFName, xLName)
        {
        }
    }
}
