using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Human
{
    /// <summary>
    /// A job of the social insurance's job list (InsureJobs*.xml): its code and description.
    /// </summary>
    public class CInsureJob : CPersistable
    {
        public string Code { get; set; }
        public string Dsc { get; set; }

        public string CodeName => Code + " - " + Dsc;

        public static CInsureJob GetByCode(string xCode)
        {
            return Get<CInsureJob>(Condition.Make("{0}.Code", (xCode ?? "").Trim()));
        }

        public static int GetCount()
        {
            return GetList<long, CInsureJob>(new QueryParam { Select = "count(*)" })[0] is long n ? (int)n : 0;
        }

        public static IList<CInsureJob> GetList()
        {
            return GetList<CInsureJob>("order by {0}.Code", true);
        }

        /// <summary>
        /// The job named "code - description", or by its code alone.
        /// </summary>
        public static CInsureJob GetFromCodeName(string xCodeName)
        {
            return GetByCode((xCodeName ?? "").Split('-')[0].Trim());
        }
    }
}
