/*
 * Flat data holder that extends GenericDocProxy with a line's amount, item number, subject and
 * method names, and code and name pairs for ISubSb, center, project and place. It has no behaviour
 * of its own.
 */
namespace Solvorio.Treasury
{
    using Kernel;
    
    public class RcvPayProxy : GenericDocProxy
    {

        public double Amount { get; set; }
        
        public long ISubSbCode { get; set; }
        public string ISubSbName { get; set; }
        public long CenterCode { get; set; }
        public string CenterName { get; set; }
        public long ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public long PlaceCode { get; set; }
        public string PlaceName { get; set; }
        public string MethodName { get; set; }
        public string SbjName { get; set; }
        public int ItemNo { get; set; }

    }
}
