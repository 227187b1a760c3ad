/*
 * Holds the print options of a purchase document under a name and stores them as a serialized
 * string in a user or default parameter keyed by the name plus "PrintSettings". Load reads one
 * store and decodes the Base64 templates. Save encodes the templates, writes the string, then
 * restores the plain text. Get resolves a name by trying the current user's store, then the
 * default store, then the default-named settings. It then fills every unset option of a
 * non-default result from the default settings. GetDefaultSettings falls back from the user store
 * to the default store and finally to New, which presets values only for the default name.
 */
using System;
using Solvorio.Common;
using Solvorio.Resource;
using Stimulsoft.Report.Components;

namespace Solvorio.Purchase
{
    public class PurchaseDocPrintSettings
    {
        public string Name { get; set; }
        /// <summary>
        /// True only for the name "DefaultPurchaseDoc". That name is the base every other settings
        /// object is completed from in Get, and the only one New presets.
        /// </summary>
        bool IsDefault
        {
            get => Name == "DefaultPurchaseDoc";
        }

        public string CustomTitle { get; set; }

        /// <summary>
        /// A null option means "not set": Get replaces it with the default settings' value, so for
        /// a non-default name a null remains only when the default also holds null.
        /// </summary>
        public EPaperKind2? PaperKind { get; set; }
        public StiPageOrientation? PageOrientation { get; set; }

        public bool? IsTemplate { get; set; }
        /// <summary>
        /// Plain text in memory; Save stores it as UTF-8 Base64 and Load decodes it again.
        /// </summary>
        public string Template { get; set; }
        public string Template2 { get; set; }

        public bool? PrintCompanyInfo { get; set; }
        public bool? PrintRowComments { get; set; }
        public bool? PrintAmounts { get; set; }
        public bool? PrintZeroDiscount { get; set; }
        public bool? PrintGoodTechnicalCode { get; set; }
        public bool? PrintGoodComments { get; set; }
        public bool? PrintDeliveryAddress { get; set; }
        public bool? PrintVendorRemained { get; set; }

        public bool? PrintVendorMobile { get; set; }

        public bool? PrintComments { get; set; }

        public bool? PrintWeight { get; set; }
        public string FooterName { get; set; }

        public bool? PrintDocNo { get; set; }
        /// <summary>
        /// Returns null when the stored string is empty, so callers can fall through to another
        /// store. Example: name "DefaultPurchaseDoc" with currentUser true reads the user parameter
        /// "DefaultPurchaseDocPrintSettings".
        /// </summary>
        public static PurchaseDocPrintSettings Load(string name, bool currentUser)
        {
            string s = null;
            if (currentUser) s = UserParam.GetUserParam(name + "PrintSettings");
            else s = UserParam.GetDefaultParam(name + "PrintSettings");
            if (s.Empty())
                return null;
            var result = (PurchaseDocPrintSettings)Serializer.Deserialize(typeof(PurchaseDocPrintSettings), s);
            if (result.Template != null)
                result.Template = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(result.Template));
            if (result.Template2 != null)
                result.Template2 = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(result.Template2));

            // Only these three columns default to shown when absent. The pack columns stay null,
            // and Get later takes them from the default settings.
            if (!result.QtyColumn.HasValue)
                result.QtyColumn = true;
            if (!result.UnitColumn.HasValue)
                result.UnitColumn = true;
            if (!result.UnitAmountColumn.HasValue)
                result.UnitAmountColumn = true;
            return result;
        }
        /// <summary>
        /// Only the default name gets preset values; any other name yields all options null, which
        /// Get then fills from the defaults. PrintWeight, the column flags and the captions are not
        /// preset even for the default name.
        /// </summary>
        public static PurchaseDocPrintSettings New(string name)
        {
            var result = new PurchaseDocPrintSettings();
            result.Name = name;
            if (result.IsDefault)
            {
                result.IsTemplate = false;
                result.PageOrientation = default(StiPageOrientation);
                result.PaperKind = EPaperKind2.A5;
                result.PrintAmounts = true;
                result.PrintZeroDiscount = false;
                result.PrintVendorRemained = false;
                result.PrintVendorMobile = false;
                result.PrintComments = true;
                result.PrintCompanyInfo = true;
                result.PrintDeliveryAddress = true;
                result.PrintGoodComments = true;
                result.PrintGoodTechnicalCode = false;
                result.PrintRowComments = true;
                result.PrintDocNo = true;
            }
            return result;
        }
        /// <summary>
        /// With currentUser true it tries the user store, then recurses once with false. That call
        /// tries the default store and finally builds New("DefaultPurchaseDoc"), so this chain
        /// itself never ends in null and recurses at most one level.
        /// </summary>
        public static PurchaseDocPrintSettings GetDefaultSettings(bool currentUser)
        {
            PurchaseDocPrintSettings settings = Load("DefaultPurchaseDoc", currentUser);
            if (settings == null && currentUser)
                settings = GetDefaultSettings(false);
            if (settings == null && !currentUser)
                settings = New("DefaultPurchaseDoc");
            return settings;
        }
        public static PurchaseDocPrintSettings Get(string name)
        {
            // Lookup order: this user's copy, then the shared default copy of the same name, then
            // the default settings.
            PurchaseDocPrintSettings settings = Load(name, true);
            if (settings == null)
                settings = Load(name, false);
            if (settings == null)
                settings = GetDefaultSettings(true);
            // Default settings are returned as loaded, with no merging against themselves.
            if (settings.IsDefault)
                return settings;
            var defautSettings = GetDefaultSettings(true);
            if (!settings.PaperKind.HasValue)
                settings.PaperKind = defautSettings.PaperKind;
            if (!settings.PageOrientation.HasValue)
                settings.PageOrientation = defautSettings.PageOrientation;
            // The flag and both template texts are copied together, so the template flag is not
            // paired with template text from a different source.
            if (!settings.IsTemplate.HasValue)
            {
                settings.IsTemplate = defautSettings.IsTemplate;
                settings.Template = defautSettings.Template;
                settings.Template2 = defautSettings.Template2;
            }
            if (!settings.PrintCompanyInfo.HasValue)
                settings.PrintCompanyInfo = defautSettings.PrintCompanyInfo;
            if (!settings.PrintRowComments.HasValue)
                settings.PrintRowComments = defautSettings.PrintRowComments;
            if (!settings.PrintAmounts.HasValue)
                settings.PrintAmounts = defautSettings.PrintAmounts;
            if (!settings.PrintZeroDiscount.HasValue)
                settings.PrintZeroDiscount = defautSettings.PrintZeroDiscount;
            if (!settings.PrintGoodTechnicalCode.HasValue)
                settings.PrintGoodTechnicalCode = defautSettings.PrintGoodTechnicalCode;
            if (!settings.PrintGoodComments.HasValue)
                settings.PrintGoodComments = defautSettings.PrintGoodComments;
            if (!settings.PrintDeliveryAddress.HasValue)
                settings.PrintDeliveryAddress = defautSettings.PrintDeliveryAddress;
            if (!settings.PrintVendorRemained.HasValue)
                settings.PrintVendorRemained = defautSettings.PrintVendorRemained;
            if (!settings.PrintVendorMobile.HasValue)
                settings.PrintVendorMobile = defautSettings.PrintVendorMobile;
            if (!settings.PrintComments.HasValue)
                settings.PrintComments = defautSettings.PrintComments;

            if (!settings.PrintWeight.HasValue)
                settings.PrintWeight = defautSettings.PrintWeight;

            if (!settings.QtyColumn.HasValue)
                settings.QtyColumn = defautSettings.QtyColumn;
            if (!settings.UnitColumn.HasValue)
                settings.UnitColumn = defautSettings.UnitColumn;
            if (!settings.UnitAmountColumn.HasValue)
                settings.UnitAmountColumn = defautSettings.UnitAmountColumn;
            if (!settings.PackCountColumn.HasValue)
                settings.PackCountColumn = defautSettings.PackCountColumn;
            if (!settings.packingNameColumn.HasValue)
                settings.PackingNameColumn = defautSettings.PackingNameColumn;
            if (!settings.PackAmountColumn.HasValue)
                settings.PackAmountColumn = defautSettings.PackAmountColumn;

            // Captions treat emptiness rather than null as "unset", so an empty caption also takes
            // the default's text.
            if (settings.QtyColumnText.Empty())
                settings.QtyColumnText = defautSettings.QtyColumnText;
            if (settings.UnitColumnText.Empty())
                settings.UnitColumnText = defautSettings.UnitColumnText;
            if (settings.UnitAmountColumnText.Empty())
                settings.UnitAmountColumnText = defautSettings.UnitAmountColumnText;
            if (settings.PackCountColumnText.Empty())
                settings.PackCountColumnText = defautSettings.PackCountColumnText;
            if (settings.PackingNameColumnText.Empty())
                settings.PackingNameColumnText = defautSettings.PackingNameColumnText;
            if (settings.PackAmountColumnText.Empty())
                settings.PackAmountColumnText = defautSettings.PackAmountColumnText;

            if (!settings.PrintDocNo.HasValue)
                settings.PrintDocNo = defautSettings.PrintDocNo;

            return settings;
        }
        bool? qtyColumn;
        public bool? QtyColumn { get => qtyColumn; set => qtyColumn = value; }
        bool? unitColumn;
        public bool? UnitColumn { get => unitColumn; set => unitColumn = value; }
        bool? unitAmountColumn;
        public bool? UnitAmountColumn { get => unitAmountColumn; set => unitAmountColumn = value; }
        bool? packCountColumn;
        public bool? PackCountColumn { get => packCountColumn; set => packCountColumn = value; }
        bool? packingNameColumn;
        public bool? PackingNameColumn { get => packingNameColumn; set => packingNameColumn = value; }
        bool? packAmountColumn;
        public bool? PackAmountColumn { get => packAmountColumn; set => packAmountColumn = value; }

        /// <summary>
        /// The shown caption is the custom text when it is not empty; otherwise it is a fixed
        /// caption passed through Translate.
        /// </summary>
        public string QtyColumnTitle { get => QtyColumnText.IfEmpty("مقدار".Translate()); }
        public string QtyColumnText { get; set; }
        public string UnitColumnTitle { get => UnitColumnText.IfEmpty("واحد كالا".Translate()); }
        public string UnitColumnText { get; set; }
        public string UnitAmountColumnTitle { get => UnitAmountColumnText.IfEmpty("بهاي واحد".Translate()); }
        public string UnitAmountColumnText { get; set; }
        public string PackCountColumnTitle { get => PackCountColumnText.IfEmpty("تعداد".Translate()); }
        public string PackCountColumnText { get; set; }
        public string PackingNameColumnTitle { get => PackingNameColumnText.IfEmpty("بسته بندي".Translate()); }
        public string PackingNameColumnText { get; set; }
        public string PackAmountColumnTitle { get => PackAmountColumnText.IfEmpty("بهاي بسته".Translate()); }
        public string PackAmountColumnText { get; set; }

        /// <summary>
        /// Writes to the current user's store when the name is the default one, and to the default
        /// store for any other name.
        /// </summary>
        public void Save()
        {
            Save(IsDefault);
        }
        /// <summary>
        /// The templates are Base64-encoded only for the serialized copy and put back afterwards,
        /// so the object keeps plain text after saving and Load can reverse the encoding.
        /// </summary>
        public void Save(bool currentUser)
        {
            var tmpTemplate = Template;
            var tmpTemplate2 = Template2;
            if (Template != null)
                Template = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Template));
            if (Template2 != null)
                Template2 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Template2));
            if (currentUser) UserParam.SetUserParam(Name + "PrintSettings", Serializer.Serialize(this));
            else UserParam.SetDefaultParam(Name + "PrintSettings", Serializer.Serialize(this));
            Template = tmpTemplate;
            Template2 = tmpTemplate2;
        }
    }

}
