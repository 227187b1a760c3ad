/*
 * Describes a card-reader device that is linked to a register, a bank and a bank account, together
 * with its connection settings. Each linked object has a matching ID property: reading it gives 0
 * when the link is unset, and setting it loads the object again through CPersistable.Get. A static
 * helper lists the supported banks, and another lists the protocols that can be chosen for a bank
 * name. OnValidate always requires a terminal number, a bank, an account and a register. When
 * IsConnected is set, it also requires a supported bank, a protocol, a response language, a media
 * type, and a port or an IP depending on that media type.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using PosMediaType = SSP1126.PcPos.Infrastructure.MediaType;

namespace Solvorio.Kernel
{
    /// <summary>
    /// The CashRegister field names this type in its TableType.
    /// </summary>
    public class PosItemsType : BindingSetType<CPosDevice>
    { }

    [DataElement(Singular = "دستگاه کارتخوان", Plural = "دستگاه‌های کارتخوان")]
    public class CPosDevice : CPersistable
    {
        /// <summary>
        /// Each entry pairs a translated display text with a fixed Latin key as its value.
        /// </summary>
        private readonly static TextValue[] SUPPORTED_BANKS =
        {
            new TextValue("سامان".Translate(), "saman"),
            new TextValue("اقتصاد نوين".Translate(), "eqtesadnovin"),
        };

        public static TextValue[] GetSupportedBankList()
        {
            // The Text values here are translated for display; validation compares BankName
            // against the untranslated bank names instead.
            return CPosDevice.SUPPORTED_BANKS;
        }
        public static IList<CPosDevice> GetList()
        {
            return GetList<CPosDevice>("Order By {0}.TerminalID");
        }

        /// <summary>
        /// With an empty bank name the list is "", "SSP1126", "Q80", the blank entry first. "سامان"
        /// gives only "SSP1126", "اقتصاد نوين" gives only "Q80", and any other name gives an empty
        /// list.
        /// </summary>
        public static List<string> GetProtocolist(string _BankName)
        {
            List<string> protocolList = new List<string>();
            if (_BankName.Empty())
                protocolList.Add("");

            if (_BankName.Empty() || "سامان".CalrenorEqual(_BankName, true))
                protocolList.Add("SSP1126");

            if (_BankName.Empty() || "اقتصاد نوين".CalrenorEqual(_BankName, true))
                protocolList.Add("Q80");

            return protocolList;
        }

        [DataField(Display = "شماره ترمينال", Order = 10, Required = true)]
        public int TerminalID { get; set; }

        [DataField(Display = "صندوق", Order = 20, BindTo = "CashRegister.NameClientID", TableType = "PosItemsType")]
        public CCashRegister CashRegister { get; set; }

        [DataField(Display = "صندوق", Order = 30, Visible = false, FormatString = "CashRegister.NameClientID")]
        public int CashRegisterID
        {
            // Setting an ID replaces the reference with whatever CPersistable.Get loads for that
            // id; BankID and BankAccountID follow the same pattern.
            get { return CashRegister?.ID ?? 0; }
            set { CashRegister = CPersistable.Get<CCashRegister>(value); }
        }

        [DataField(Display = "تنظیمات صندوق", Order = 41, BindTo = "CashRegister.ClientID")]
        public int CashClientID => CashRegister?.ClientID ?? 0;

        [DataField(Display = "بانک", Order = 60, BindTo = "Bank.Name", Required = true)]
        public CBank Bank { get; set; }

        [DataField(Display = "بانک", Order = 61, Visible = false, FormatString = "Bank.Name")]
        public int BankID
        {
            get { return Bank?.ID ?? 0; }
            set { Bank = CPersistable.Get<CBank>(value); }
        }

        [DataField(Display = "اتصال کارتخوان به بانک پرداخت پشتیبانی می شود", Order = 80)]
        public virtual bool IsConnected { get; set; }

        [DataField(Display = " نام بانک", Order = 81)]
        public string BankName
        {
            get { return Bank?.Name ?? ""; }
            // The setter replaces Bank with whatever record the lookup by Name returns, so
            // BankName and Bank always describe the same reference.
            set { Bank = CPersistable.Get<CBank>(Condition.Make("{0}.Name", value)); }
        }

        [DataField(Display = "شماره حساب بانکی", Order = 82, Required = false, BindTo = "BankAccount")]
        public CBankAccount BankAccount { get; set; }

        [DataField(Display = "شماره حساب بانکی", Order = 83, Visible = false, FormatString = "BankAccount.QuotedTicketNumber", Required = false)]
        public int BankAccountID
        {
            get { return BankAccount?.ID ?? 0; }
            set { BankAccount = CPersistable.Get<CBankAccount>(value); }
        }

        [DataField(Display = "بانک", Order = 84, BindTo = "BankAccount.Bank")]
        public string BankIconName => BankAccount?.Bank ?? "";

        // ------ tab settings ----

        [DataField(Display = "پروتکل", Order = 105, Required = true)]
        public string Protocol { get; set; }

        /// <summary>
        /// Backing value for Timeout; it starts at 20.
        /// </summary>
        private int timeout = 20;
        [DataField(Display = "زمان نتظار", Order = 106, Required = true)]
        public int Timeout
        {
            // Values read back are never below 10, and setting 0 stores 20. For example, setting 5
            // reads back 10, setting 0 reads back 20, and setting 30 reads back 30.
            get { return Math.Max(10, this.timeout); }
            set { this.timeout = value == 0 ? 20 : value; }
        }

        [DataField(Display = "زبان دریافت پاسخ", Order = 107, Required = true)]
        public string ResponseLanguage { get; set; }
        [DataField(Display = "نوع ارتباط", Order = 108, Required = true)]
        public string MediaType { get; set; }

        [DataField(Display = "پرت", Order = 109)]
        public string Port { get; set; }
        [DataField(Display = "آی پی", Order = 110)]
        public string IP { get; set; }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            // TerminalID is an int, so 0, its default, counts as not entered.
            if (TerminalID == 0)
                this.AddValidationException("شماره ترمينال مشخص نشده است".Translate());

            if (Bank == null)
                this.AddValidationException(" بانک مشخص نشده است".Translate());

            if (BankAccount == null)
                this.AddValidationException(" شماره حساب مشخص نشده است".Translate());

            if (CashRegister == null)
                this.AddValidationException(" صندوق مشخص نشده است".Translate());


            // The connection settings below are required only for a device marked as connected;
            // unconnected devices skip them all.
            bool isconnet = IsConnected;
            if (isconnet)
            {
                // Compares against the untranslated names of the supported banks, which is the same
                // text BankName returns.
                bool supportbank = new[] { "سامان", "اقتصاد نوين" }.Any(a => a == BankName);

                if (!supportbank)
                    this.AddValidationException("اتصال دستگاه كارت خوان به بانك مورد نظر پشتيباني نمي شود".Translate());

                if (Protocol.Empty())
                    this.AddValidationException(" پروتكل مشخص نشده است".Translate());

                if (ResponseLanguage.Empty())
                    this.AddValidationException(" زبان دريافت پاسخ  مشخص نشده است".Translate());

                if (MediaType.Empty())
                    this.AddValidationException("  نوع ارتباط مشخص نشده است".Translate());

                // MediaType holds an enum member name as text, so it must match the exact ToString
                // form. A port is required only for Serial2 and an IP only for EthernetRJ45; other
                // media types need neither.
                if (MediaType == PosMediaType.Serial2.ToString() &&
                    Port.Empty())
                    this.AddValidationException(" پورت متصل به كارت خوان مشخص نشده است".Translate());

                if (MediaType == PosMediaType.EthernetRJ45.ToString() &&
                    IP.Empty())
                    this.AddValidationException(" آي پي كارت خوان مشخص نشده است".Translate());
            }
        }
    }
}
