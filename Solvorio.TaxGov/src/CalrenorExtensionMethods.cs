/*
 * Maps a person to a tax document type code by checking flags in a fixed priority order.
 */
using Solvorio.Kernel;
using TaxCollectData.Library;

namespace Solvorio.TaxGov
{
    public static class CalrenorExtensionMethods
    {
        public static ETaxGovDocTob TaxGovDocTob(this IPerson person)
        {
            // The first true flag wins, so a foreign joint venture gives Partnership, and Real
            // results when no flag matches.
            return person.JointVenture == true ? ETaxGovDocTob.Partnership :
                                                person.Foreign == true ? ETaxGovDocTob.NonNative :
                                                person.IsLegal == true ? ETaxGovDocTob.Legal :
                                                ETaxGovDocTob.Real;
        }
    }
}
