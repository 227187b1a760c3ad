/*
 * Describes a contract with its title, number, date and amount and the IPerson on the other side.
 * Its performance and insure percentages are read-only.
 */
namespace Solvorio.Kernel
{
    public interface ITTMSContract
    {
        int ID { get; set; }
        string Title { get; set; }
        string ContractNo { get; set; }
        string ContractDate { get; set; }
        double ContractAmount { get; set; }
        double PerformancePercent { get; }
        double InsurePercent { get; }
        IPerson PersonSide { get; set; }
    }
}
