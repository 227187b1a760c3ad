/*
 * Row shape built on PersistableProxy for report results. It holds document and ledger
 * identifiers, ledger and account codes, names and path, a description and date, plus nullable
 * debit and credit amounts.
 */
using Solvorio.Common;

public class RptElecBusinessProxy : PersistableProxy
{
    public int DocID { get; set; }
    public int GenLdID { get; set; }
    public int GenLdNo { get; set; }
    public string Dsc { get; set; }
    public string DocDate { get; set; }
    public long LedgerCode { get; set; }
    public string LedgerName { get; set; }
    public long AccountCode { get; set; }
    public string AccountName { get; set; }
    public string AccountPath { get; set; }
    public double? Debit { get; set; }
    public double? Credit { get; set; }

}
