/*
 * Builds a 13-digit barcode string by joining country, company and zero-padded good codes, then
 * appending a check digit computed from those digits each time Barcode is read.
 */
using System;
using Solvorio.Common;

namespace Solvorio.Good
{
    public class BarcodeGood
    {
        public string CountryCode { get; set; }
        public string CompanyCode { get; set; }

        string goodCode;
        public string GoodCode
        {
            get { return goodCode; }
            set
            {
                goodCode = value;
                var zeros = "0000";
                // Left-pads to four characters, so "7" becomes "0007"; a value longer than four
                // makes the start index negative, and Remove throws.
                zeros = zeros.Remove(zeros.Length - goodCode.Length, goodCode.Length);
                zeros += goodCode;
                goodCode = zeros;
            }
        }

        string ControlBit { get; set; }
        
        public string Barcode
        {
            get
            {
                // The twelve-zero result has no check digit appended.
                if (CalrenorOther.Empty(CountryCode) || CalrenorOther.Empty(CompanyCode) || CalrenorOther.Empty(GoodCode))
                    return "000000000000";

                var barcode = CountryCode + CompanyCode + GoodCode;
                var counter = 1;
                var result = 0;
                // Sums every other digit starting from the rightmost; this sum is weighted by
                // three below.
                for (var i = barcode.Length; i >= 1; i--)
                {
                    if ((counter % 2) != 0)
                    {
                        result += Convert.ToInt32(barcode[i-1].ToString());
                        counter += 1;
                    }
                    else
                        counter += 1;
                }
                result *= 3;
                counter = 1;
                
                var result1 = 0;
                // Starts at index 10 whatever the length, so the body needs at least eleven
                // digits; for twelve digits it adds the ones skipped above.
                for (var i = 11; i >= 1; i--)
                {
                    if ( (counter % 2) != 0)
                    {
                        result1 += Convert.ToInt32(barcode[i-1].ToString());
                        counter += 1;
                    }
                    else
                        counter += 1;
                }

                var tmp = result + result1;
                tmp = tmp % 10;
                // Example: "400638133393" gives 23×3+20=89, so the digit is 1.
                tmp = (10 - tmp) % 10;
                ControlBit = (tmp % 10).ToString();
                barcode += ControlBit;
                return barcode;
            }
        }
    }
}
