/*
 * A calendar entity holding a fiscal year and a GenLdNo, plus a database lookup of the largest
 * GenLdNo dated before a given date.
 */
using System.Windows.Forms;
using Solvorio.Common;

namespace Solvorio.Kernel
{
  public class CCalendar : CCalendarBase
  {
    public CFYear FYear
    {
      get; set;
    }

    public int GenLdNo
    {
      get; set;
    }

      public static int GetMaxGenLdNoBeforeCurrDate(string xDate)
      {
          xDate = CalrenorDateTime.CorrectDate(xDate);
          DBSession dbs = new DBSession();

          // CorrectDate normalizes the input first, since Date is compared against it as a string
          // parameter.
          var xList = dbs.Session.CreateQuery("select max(c.GenLdNo) from CCalendar c" +
                  " where c.Date <? ").SetString(0, xDate).List();
          dbs.Close();
          return (int)xList[0];
      }
  }
}
