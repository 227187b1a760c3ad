/*
 * Carries one employee's row for an insurance list: identity text fields and numeric amounts, with
 * one derived amount.
 */
using Solvorio.Kernel;
using System;

namespace Solvorio.Human
{
    public class CInsureListItem
    {
        public string SSN { get; set; }
        public int EmployeeNo { get; set; }
        public string Name { get; set; }

        public string IdNo { get; set; }
        public string DadName { get; set; }
        public string InsureNo { get; set; }
        public string EmployeeTitle { get; set; }
        public string BmShl { get; set; }
        public string Male { get; set; }
        public string Female { get; set; }
        public string Foreign { get; set; }
   
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int BmRK { get; set; }
        public double BmDR { get; set; }
        public double BmDM { get; set; }
        public double BmMMB { get; set; }
        public double BmJMDM { get; set; }
        public double BmJMKM { get; set; }
        public double BmSBS { get; set; }
        public double BmSK { get; set; }
        public double BmMGP { get; set; }
        public double Bmht { get; set; }
        public double Bmps { get; set; }
        public double BmpsMah
        {
            // Multiplies Bmps by BmRK and rounds to the kernel's DecimalDigits. For example, Bmps
            // 1.25 and BmRK 3 give 3.75, which becomes 3.8 with one digit.
            get { return Math.Round(Bmps * BmRK, CKernelMgr.Instance().DecimalDigits);}
        }
    }
}
