using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.Kernel.RcvPay
{
    /// <summary>
    /// One bank transaction kept in the user settings under the key "NonCommercialTrans"; ID is not
    /// written to that string, so a reloaded item always has ID 0.
    /// </summary>
    public class CNonCommercialTransaction
    {
        public int ID { get; set; }
        public EBankTransactionType TransactionType { get; set; } = EBankTransactionType.NonCommercial;

        public string AccountNumber { get; set; }
        public string CardNumber { get; set; }
        public string ShabaNumber { get; set; }
        public string PersonName { get; set; }
        public string Description { get; set; }

        // متدی برای دریافت لیست تراکنش‌ها از تنظیمات
        public static IList<CNonCommercialTransaction> GetList()
        {
            var param = UserParam.GetUserParam("NonCommercialTrans");
            return ConvertStringToList(param); // تبدیل رشته به لیست
        }

        // متدی برای ذخیره تراکنش‌ها در تنظیمات
        public static void SaveTransactions(List<CNonCommercialTransaction> transactions)
        {
            var transactionString = ConvertListToString(transactions); // تبدیل لیست به رشته
            UserParam.SetUserParam("NonCommercialTrans", transactionString);
        }

        // تبدیل لیست تراکنش‌ها به رشته
        public static string ConvertListToString(List<CNonCommercialTransaction> transactions)
        {
            // Each item becomes "type|account|card|shaba|name|description" and items are joined by
            // ';', e.g. "4|123|6037|IR01|Ali|rent". A field holding '|' or ';' breaks the round
            // trip: that item is split wrongly and then dropped or misread.
            return string.Join(";", transactions.Select(t =>
                $"{(int)t.TransactionType}|{t.AccountNumber}|{t.CardNumber}|{t.ShabaNumber}|{t.PersonName}|{t.Description}"));
        }

        // تبدیل رشته به لیست تراکنش‌ها
        public static List<CNonCommercialTransaction> ConvertStringToList(string param)
        {
            var result = new List<CNonCommercialTransaction>();

            if (string.IsNullOrEmpty(param)) // بررسی خالی بودن پارامتر
            {
                return result; // اگر پارامتر خالی بود، لیست خالی بازگردانده می‌شود
            }

            // تفکیک تراکنش‌ها و ایجاد اشیاء از آن‌ها
            var transactions = param.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // An item with any field count other than six is skipped silently rather than
            // reported.
            foreach (var transaction in transactions)
            {
                // Split keeps empty parts, so a blank field still counts toward the six, e.g.
                // "4||||x|" is valid.
                var parts = transaction.Split('|');
                if (parts.Length == 6) // تعداد قسمت‌های لازم برای CNonCommercialTransaction
                {
                    var nct = new CNonCommercialTransaction
                    {
                        TransactionType = (EBankTransactionType)int.Parse(parts[0].Trim()),
                        AccountNumber = parts[1].Trim(),
                        CardNumber = parts[2].Trim(),
                        ShabaNumber = parts[3].Trim(),
                        PersonName = parts[4].Trim(),
                        Description = parts[5].Trim()
                    };
                    result.Add(nct);
                }
            }
            return result; // لیست نتیجه را بازگردانده می‌شود
        }
    }
}
