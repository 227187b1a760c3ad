/*
 * A line attached to a purchase document through PurchaseDoc. It holds either a fixed Amount or,
 * when Type is Percental, a percentage of the document's PureAmount. ValueAmount reports it, with
 * IsNegative flipping the sign.
 */
using System;
using Solvorio.Common;

namespace Solvorio.Purchase {
    public abstract class CAbstractPurchaseDocApx: CPersistable {
        public CAbstractPurchaseDoc PurchaseDoc { get; set; }
        public CPurchaseApxRef ApxRef { get; set; }
        public EPurchaseApxType Type { get; set; }
        public string Title { get; set; }
        public double Amount { get; set; }
        public Solvorio.Kernel.CAccount Account { get; set; }
        public double Percent { get; set; }

        public double ValueAmount {
            get{
                if(Type == EPurchaseApxType.Percental){
                    // Each read recomputes and stores Amount for percental lines, rounded to a
                    // whole number away from zero. For example, PureAmount 1235 at 10% gives
                    // 123.5, which is stored as 124. The setter discards its value.
                    Amount = Math.Round(PurchaseDoc.PureAmount * Percent / 100.0, MidpointRounding.AwayFromZero);
                }
                return IsNegative ? -Amount : Amount; //به خاطر نمایش صحیح تعداد و مبلغ جمع
            }
            set{ } 
        }
        public bool IsNegative { get; set; }
    }
}
