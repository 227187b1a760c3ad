// Plain stand-in for the card-terminal SDK (a device): no terminal is driven. It keeps each purchase it is asked for
// (Purchases) and answers with ResponseCode, which declines until a test's own call sets it.
using System.Collections.Generic;
using SSP1126.PcPos.Infrastructure;

namespace SSP1126.PcPos.Infrastructure
{
    public enum ResponseLanguage { Persian, English }

    public enum AsyncType { None, Async }

    public enum AccountType { Default }

    public enum TransactionType { Purchase }
}

namespace SSP1126.PcPos.BaseClasses
{
    public class PosResult
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string Amount { get; set; }
    }

    public class PcPosFactory
    {
        /// <summary>What the terminal answers to a purchase: "00" approves; the stand-in declines until a test sets it.</summary>
        public static string ResponseCode { get; set; } = "-1";

        /// <summary>The purchases asked for, with the connection and the print items the terminal was given.</summary>
        public static readonly List<(string Connection, string Amount, string PrintItems)> Purchases = new List<(string, string, string)>();

        string connection;
        bool initialized;

        public void SetCom(string portName) { connection = "COM:" + portName; }

        public void SetLan(string ip) { connection = "LAN:" + ip; }

        public void Initialization(ResponseLanguage language, int timeout, AsyncType asyncType) { initialized = connection != null; }

        public PosResult PcStarterPurchase(string amount, string payerId, string printItems, string billId, string extra1, string extra2, string extra3, int accountIndex, string extra4)
        {
            if (!initialized)
                return null;
            lock (Purchases)
                Purchases.Add((connection, amount, printItems));
            var approved = ResponseCode == "00";
            return new PosResult { ResponseCode = ResponseCode, Amount = amount, ResponseDescription = approved ? "تراكنش موفق" : "تراكنش ناموفق" };
        }
    }
}
