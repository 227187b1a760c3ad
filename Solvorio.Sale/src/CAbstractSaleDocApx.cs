/*
 * Models an adjustment line on a sale document and derives its signed value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;

namespace Solvorio.Sale {
  public abstract class CAbstractSaleDocApx : CPersistable, IMarketSaleDocApx {

    public CAbstractSaleDoc SaleDoc { get; set; }

    public CApxRef ApxRef { get; set; }

    public EApxType Type { get; set; }

    public string Title { get; set; }

    public double Amount { get; set; }

    public CAccount Account { get; set; }

    public double Percent { get; set; }

    /// <summary>
    /// For Percental lines the getter rewrites Amount as the document's PureAmount times Percent
    /// over 100, rounded away from zero (125 at 10% gives 12.5, stored as 13). IsNegative then
    /// flips the sign, and values assigned to this property are ignored.
    /// </summary>
    public double ValueAmount {
      get {
        if (this.Type == EApxType.Percental) {
          Amount = Math.Round((this.SaleDoc.PureAmount) * this.Percent / 100.0, MidpointRounding.AwayFromZero);
        }
        if (!IsNegative)
          return Amount;
        else return -Amount;
      }
      set { }
    }

    public bool IsNegative { get; set; }
  }

}
