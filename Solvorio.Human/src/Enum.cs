using System.ComponentModel;

namespace Solvorio.Human
{
    /// <summary>
    /// The Description attributes hold the display text; the numeric order of members matters
    /// wherever values are stored or compared.
    /// </summary>
    public enum EItemType { [Description("نامشخص")] None, Undefined = None, [Description("ويرايشي")] Editable, [Description("محاسباتي")] Calculative, [Description("انتخابي")] Selective, [Description("ساعت:دقيقه")] HM, [Description("روز:ساعت:دقيقه")] DHM,
        // The web part's names: an item read from a file is an editable one; a group of items
        FromFile = Editable, Group = 6 }
    public enum EBillDisplay { [Description("عدم چاپ")] None, [Description("مزايا")] Income, [Description("كسورات")] Outcome, [Description("ساير")] Other }

    /// <summary>
    /// Values are distinct powers of two so several errors can be combined in one value with
    /// bitwise OR; a new error needs the next unused bit, 0x0200.
    /// </summary>
    public enum EBaseItemError { None = 0, NoError = None, InvalidTitle = 1, InvalidFullTitle = 2, InvalidItemType = 4, EmptyVarName = 8, InvalidVarName = 0x0010, RepetitiveVarName = 0x0020, ReservedVarName = 0x0040, InvalidMinMax = 0x0080, InvalidHasSum = 0x0100 }
    /// <summary>
    /// Numbering starts at 1, so a default of zero matches no ordering.
    /// </summary>
    public enum EBaseItemOrder { DisplayOrder = 1, Title, BillDisplay,
        // The web part's names of the default order
        byDisplayOrder = DisplayOrder, byVarName = DisplayOrder, ByMemberDisplayOrder = DisplayOrder }

    /// <summary>
    /// Item kinds of old databases (gross aid and transfer), kept apart from today's EItemType values, which no
    /// upgraded item holds.
    /// </summary>
    public enum EBaseItemType { GrossAid = 6, GrossTransfer = 7 }

    public enum EFormulaError { None = 0, InvalidUnaryItem = 1, InvalidExpression = 2, ParenthesesError = 4 }

    public enum EEmployeeGroupError { None = 0, InvalidTitle = 1 }

    public enum EEmployeeDocStatus { Draft, Confirm }

    public enum EValueSelectionError { None = 0, InvalidTitle = 1, RepetitiveValue = 2 }
}
