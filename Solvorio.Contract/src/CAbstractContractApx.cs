/*
 * Models a contract appendix line whose signed value is a fixed Amount or, for percentage
 * appendices, a share of the parent contract's net amount.
 */
using System;
using Solvorio.Common;
using Solvorio.Sale;
using Solvorio.Kernel;

namespace Solvorio.Contract {
  public abstract class CAbstractContractApx : CPersistable {

    public CAbstractContract ParentDoc { get; set; }
    public CContractApxRef ApxRef { get; set; }
    public EApxType Type { get; set; }
    public string Title { get; set; }
    public double Amount { get; set; }

    public CAccount Account { get; set; }

    public double Percent { get; set; }

    /// <summary>
    /// For Percentage type the getter recomputes and stores Amount, e.g. (1000 - 100) * 5 / 100 =
    /// 45; IsNegative flips the sign, and assignments are ignored.
    /// </summary>
    public double ValueAmount {
      get {
        if (Type == EApxType.Percentage)
          Amount = Math.Round((ParentDoc.Amount -ParentDoc.Discount)* Percent / 100, MidpointRounding.AwayFromZero);
        if (IsNegative)
          return -Amount;
        else
          return Amount;
      }
      set {
        return;
      }
    }

    public bool IsNegative { get; set; }

  } //class CAbstractContractApx
}
