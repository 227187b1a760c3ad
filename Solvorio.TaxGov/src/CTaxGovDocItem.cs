/*
 * Holds one persisted row of a tax document, linked back to its parent CTaxGovDoc, with every
 * amount kept as decimal except the double Am. One total is computed rather than stored. The two
 * log-description properties build text for logging, and the full one chains onto the parent
 * document's own description.
 */
using System.Globalization;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Person;
using Solvorio.Resource;
using NHibernate;


namespace Solvorio.TaxGov
{
    public class CTaxGovDocItem : CPersistable
    {
        public CTaxGovDoc TaxGovDoc { get; set; }

        public int RowNo { get; set; }
        public string Ssid { get; set; }
        public string Sstt { get; set; }
        public string Mu { get; set; }
        public double Am { get; set; }
        public decimal Fee { get; set; }
        public decimal ConsFee { get; set; }
        public decimal SPro { get; set; }
        public decimal BRos { get; set; }
        /// <summary>
        /// Always recomputed from the three parts and never stored, so assignments are discarded;
        /// for example 10 + 2 + 3 gives 15.
        /// </summary>
        public decimal TCPBS { get { return (ConsFee + SPro + BRos); } set { } }
        public decimal Cfee { get; set; }
        public string Cut { get; set; }
        public decimal Exr { get; set; }
        public decimal Prdis { get; set; }
        public decimal Dis { get; set; }
        public decimal Adis { get; set; }
        public decimal Vra { get; set; }
        public decimal Vam { get; set; }
        public decimal Cop { get; set; }
        public decimal Vop { get; set; }
        public decimal Tsstam { get; set; }
        public decimal Nw { get; set; }
        public decimal Ssrv { get; set; }
        public decimal Sscv { get; set; }

        public string Odt { get; set; }
        public decimal Odr { get; set; }
        public decimal Odam { get; set; }
        public string Olt { get; set; }
        public decimal Olr { get; set; }
        public decimal Olam { get; set; }

        public override string LogDescription
        {
            // Vam is formatted with the invariant culture, so its decimal separator does not
            // change with the current culture.
            get { return "سطر ".Translate() + RowNo.ToString() + " " + Sstt + " " + " مبلغ ".Translate() + Vam.ToString(CultureInfo.InvariantCulture); }
        }
        public override string FullLogDescription
        {
            // Needs TaxGovDoc to be set, since it is dereferenced without a null check.
            get { return TaxGovDoc.FullLogDescription + " » " + LogDescription; }
        }

    }
}
