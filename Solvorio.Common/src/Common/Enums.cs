/*
 * Holds shared enumerations. Many list extra names that take the value of a base member, so the
 * names different parts of the program use all reduce to a few numbers. Enum.Parse accepts any of
 * these names, but ToString on a value shared by several names may return any one of them, so
 * stored text should not be compared against one chosen alias. A switch also cannot list two
 * aliases of one value as separate cases. Several members carry a System.ComponentModel
 * Description attribute holding display text.
 */
using System;
using System.ComponentModel;

namespace Solvorio.Common
{
    /// <summary>
    /// None is 0, so a default value is None. Avr, NONE, NA, USER, COUNT and AutoNumber fold into
    /// Avg, None or Count.
    /// </summary>
    public enum EAggType
    {
        Sum = 1,
        Avg = 2,
        Count = 3,
        None = 0,
        // Names the payroll reports use
        Avr = Avg, NONE = None,
        // Names the inventory reports use for a column with no total
        NA = None, USER = None,
        // Names the sale part uses
        COUNT = Count, AutoNumber = None
    }

    /// <summary>
    /// Values run from 0 to 7 without gaps, and Error is 0, so default(EAlertType) is Error.
    /// </summary>
    public enum EAlertType
    {
        [Description("خطا")]
        Error = 0,
        [Description("هشدار")]
        Warning = 1,
        [Description("اطلاعات")]
        Info = 2,
        [Description("راهنما")]
        Help = 3,
        [Description("پرسش")]
        Questoin = 4,
        [Description("حذف")]
        Delete = 5,
        [Description("خطر")]
        Exclamation = 6,
        [Description("پيغام")]
        Message = 7
    }

    /// <summary>
    /// Only the numbers 1, 2 and 4 exist, so every alias resolves to Left, Right or Center. For
    /// example, Portrait and Remote equal Right (2), and Stretch, Top and Middle equal Center (4).
    /// No member is 0.
    /// </summary>
    public enum EAlignment
    {
        [Description("چپ")]
        Left = 1,
        [Description("راست")]
        Right = 2,
        [Description("وسط")]
        Center = 4,
        Leftright = Left,
        Stretch = Center,
        Vertical = Center,
        // Names the treasury part uses
        Top = Center, CenterHorizontally = Center,
        // Names the payroll reports use
        CENTER = Center, Middle = Center, Horizontal = Center, Continuum = Center, Portrait = Right,
        // Names the inventory reports use
        ag_Center = Center, RightToLeft = Right,
        // Names the sale part uses
        Remote = Right,
        // Names the purchase part uses
        RIGHT = Right, Right2Left = Right
    }

    /// <summary>
    /// Base kinds are single bits, and group members are their unions. Image is 1|2|4|8|16 = 31,
    /// OfficeDocument is 64|128|256 = 448 and ArchiveFile is 8192|16384 = 24576. So (kind &amp;
    /// EAttachmentType.Image) != 0 tells whether a kind is an image. Other is 0 and matches no
    /// group.
    /// </summary>
    public enum EAttachmentType
    {
        Bmp = 1,
        Jpeg = 2,
        Gif = 4,
        Tif = 8,
        Png = 16,
        Txt = 32,
        Doc = 64,
        Docx = 128,
        Xls = 256,
        Rtf = 512,
        Pdf = 1024,
        Xml = 2048,
        Html = 4096,
        Zip = 8192,
        Rar = 16384,
        Image = Bmp | Jpeg | Gif | Tif | Png,
        TextFile = Txt,
        WordDocument = Doc | Docx,
        ExelDocument = Xls,
        OfficeDocument = WordDocument | ExelDocument,
        ArchiveFile = Zip | Rar,
        // The web part's name
        Picture = Image,
        Other = 0
    }

    /// <summary>
    /// Values 1, 2 and 4 are single bits, though no combined member is defined.
    /// </summary>
    public enum EColunType
    {
        TextBox = 1,
        CheckBox = 2,
        ComboBox = 4
    }

    /// <summary>
    /// The last four names alias the base members one to one: NoConflict is None (0), NoMatchFound
    /// is NotExists (1), MultiMatchFound is DouplicateIndex (2) and ConflictWithNew is Conflict
    /// (3).
    /// </summary>
    public enum EConflictType
    {
        [Description("")]
        None = 0,
        [Description("موجود نيست")]
        NotExists = 1,
        [Description("بيش از يک مورد موجود است")]
        DouplicateIndex = 2,
        [Description("مغايرت دارد")]
        Conflict = 3,
        NoConflict = None,
        NoMatchFound = NotExists,
        MultiMatchFound = DouplicateIndex,
        ConflictWithNew = Conflict
    }

    /// <summary>
    /// Periods run from Daily (1) to Yearly (5) in order of length, so comparing values orders them
    /// from shortest to longest. No member is 0.
    /// </summary>
    public enum EDateDuration
    {
        [Description("روزانه")]
        Daily = 1,
        [Description("هفتگي")]
        Weekly = 2,
        [Description("ماهانه")]
        Monthly = 3,
        [Description("فصلي")]
        Season = 4,
        [Description("سالانه")]
        Yearly = 5
    }

    /// <summary>
    /// Each value equals the Unicode code point of zero in that digit set: 48 is U+0030, 1632 is
    /// U+0660 and 1776 is U+06F0.
    /// </summary>
    public enum EDigitUnicodeCategory
    {
        Latin = 48,
        ArabicIndic = 1632,
        ExtArabicIndic = 1776
    }

    /// <summary>
    /// NameSignature has its own value 4 rather than Name | Signature (3), so a value of 3 has no
    /// member name.
    /// </summary>
    public enum EDocFooterItems
    {
        [Description("عدم چاپ")]
        NoPrint = 0,
        [Description("نام")]
        Name = 1,
        [Description("امضاء")]
        Signature = 2,
        [Description("نام و امضاء")]
        NameSignature = 4
    }

    public enum EError
    {
        None = 0,
        InvalidAccount = 1,
        InvalidSubSb = 2,
        InvalidPlace = 3,
        InvalidCenter = 4
    }

    public enum EFactoryReportStyle
    {
        Hierarcial = 0,
        Tabular = 1,
        Title = 2,
        Tag = 3
    }

    /// <summary>
    /// Distinct options are powers of two from 1 to 8192, so they can be ORed together. Error,
    /// ERROR and ThrowException are the same bit as ErrorOnConflicts (2), OVERRIDE and
    /// OverrideCurrent equal Overwrite (512), and Modify equals Update (64).
    /// </summary>
    public enum EGetOrNewConflictOptions
    {
        WarningOnConflicts = 1,
        ErrorOnConflicts = 2,
        Error = ErrorOnConflicts,
        ERROR = ErrorOnConflicts,
        ThrowException = ErrorOnConflicts,
        Ignore = 4,
        TreatAsDifferent = 8,
        GetConflictEntity = 16,
        PickOnConflict = 32,
        Update = 64,
        AlwaysUpdate = 128,
        UpdateCode = 256,
        Overwrite = 512,
        OVERRIDE = Overwrite,
        OverrideCurrent = Overwrite,
        Modify = Update,
        AppendIfDbExists = 1024,
        Compulsory = 2048,
        GetFirstOverwriteOthers = 4096,
        MsgAndThrow = 8192
    }

    /// <summary>
    /// The members from Exact on are single bits, so a match option can combine them, for
    /// example Research | MsgAndThrow.
    /// </summary>
    public enum EGetOrNewMatchOptions
    {
        /// <summary>
        /// AlwaysNew, NONE and None are all 0, so a value with no bits set means AlwaysNew. All is
        /// the same bit as MatchAll (128).
        /// </summary>
        AlwaysNew = 0,
        NONE = AlwaysNew,
        None = AlwaysNew,
        AlwaysGet = 1,
        NewIfNotMatch = 2,
        Exact = 4,
        Equal = 8,
        EqualFirst = 16,
        ExactlyOne = 32,
        NotEmpty = 64,
        MatchAll = 128,
        All = MatchAll,
        AllEnteredMatch = 256,
        AllStrings = 512,
        Any = 1024,
        AnyPropMatch = 2048,
        Auto = 4096,
        ByIdAndName = 8192,
        ByValue = 16384,
        CaseInsensitive = 32768,
        InstanceType = 65536,
        Optimize = 131072,
        Research = 262144,
        MsgAndThrow = 524288,
        REQUIRE = 1048576
    }

    /// <summary>
    /// None and Other are both 0. Login through ChangeStatus are the single bits 1 to 32, and
    /// Modify, UpdateRec and Add alias Update (8) and Create (4).
    /// </summary>
    public enum ELogAction
    {
        None = 0,
        Other = 0,
        Login = 1,
        Logout = 2,
        Create = 4,
        Update = 8,
        Delete = 16,
        ChangeStatus = 32,
        Modify = Update,
        UpdateRec = Update,
        Add = Create
    }

    /// <summary>
    /// Voucher is Local (1), and no member is 0.
    /// </summary>
    public enum EObjectType
    {
        Local = 1,
        Transfered = 2,
        Voucher = Local
    }

    public enum EPaperKind2
    {
        A2 = 66,
        A3 = 8,
        A4 = 9,
        A5 = 11,
        A6 = 70,
        B4 = 12,
        B5 = 13,
        Legal = 5,
        Letter = 1,
        Folio = 14,
        UsStdFanfold = 1000,
        // Roll papers of the sale part's receipts (no paper kind of the printer's list)
        SmallReceipt = 1001,
        Thermal = 1002
    }

    /// <summary>
    /// Every alias maps to one of six base values: Text 1, Number 2, Currency 4, CurrencyNotZero 8,
    /// NumberNotZero 32 or Decimal 64. For example, Money, Price and Amount equal Currency (4), and
    /// Qty and Weight equal Decimal (64). No alias maps to CurrencyNotZero or NumberNotZero, and no
    /// member is 0.
    /// </summary>
    public enum EReportCellType
    {
        Text = 1,
        Number = 2,
        NumberNotZero = 32,
        Currency = 4,
        CurrencyNotZero = 8,
        Decimal = 64,
        // Names the kernel reports use for the same kinds of cell
        Label = Text,
        Data = Text,
        Variable = Text,
        Integer = Number,
        Num = Number,
        Group = Number,
        Expression = Number,
        SpecialVariable = Number,
        Database = Number,
        Money = Currency,
        MoneyText = Currency,
        AmountText = Currency,
        Aggregate = Currency,
        Automatic = Currency,
        SpecialNumeric = Currency,
        Double = Decimal,
        // Names the book reports use
        String = Text, TEXT = Text, MixedRow = Text, Constant = Text,
        Code = Number, CODE = Number, EntityRow = Number, RowNo = Number, LineNo = Number, AccessField = Number, INTEGER = Number,
        Value = Currency, AMOUNT = Currency, SingleRow = Currency, FLOAT22 = Decimal,
        // Names the treasury part uses
        text = Text, RawText = Text, TopReport = Text, Cheque = Text, number = Number, integer = Number, Numeric = Number, Running = Number, Line = Number, Field = Number, Amount = Currency, ValueAmount = Currency, TopTotal = Currency,
        // Names the payroll reports use
        Static = Text, Static2 = Text, Static64 = Text, StringTable = Text, Column = Text, Detail = Text, Ext = Text,
        Numeric2 = Number, Numeric3 = Number, LineNumber = Number, RowNumber = Number,
        Auto = Number, Format4 = Number, DeltaNumber = Currency, DeltaColumn = Currency,
        // Names the inventory reports use
        Body = Text, Bottom = Text, ColumnHeader = Text, DataText = Text, HeaderDetail = Text, HReportText = Text,
        MemoWYS = Text, Normal = Text, PageHeaderEven = Text, TextBox = Text, pct_Label = Text,
        TYPE_COLUMN = Text, TYPE_PMASK_RIGHT = Text, TYPE_TEXT_CHECK_SUPPRESS = Text,
        HLineNumber = Number, Numeral = Number, TextNum = Number, TYPE_CODE = Number, pct_NumericLabel = Number,
        Qty = Decimal, QuantityBody = Decimal, Number2 = Decimal, DataNumCommaDecimal = Decimal,
        Price = Currency, CurrencyBody = Currency, pct_Currency4 = Currency,
        // Names the sale part uses
        DetailColumn = Text, CalrenorColumn = Text, CalrenorText = Text, Content = Text, WeightUnit = Text, NumberColumn = Number, Int = Number, Count = Number, MonetaryColumn = Currency, FloatDetailColumn = Decimal, Quantity = Decimal, Weight = Decimal,
        // Names the purchase part uses
        CELL_TEXT = Text, CELL_ROW_NUMBER = Number, CELL_DECIMAL = Decimal, SummaryExpression = Decimal,
        // Names the tax book uses
        InnerDataColumn = Text, Default = Text, CodeColumn = Number
    }

    /// <summary>
    /// Locations are the single bits 1, 2, 4 and 8, and Rows shares EndOfReport's 1.
    /// </summary>
    public enum EReportFooterLocation
    {
        [Description("انتهاي گزارش")]
        EndOfReport = 1,
        [Description("انتهاي گروه")]
        EndOfGroup = 2,
        [Description("انتهاي صفحه")]
        EndOfPage = 4,
        // The signature lines below the rows of a journal
        Rows = EndOfReport,
        [Description("وسط صفحه")]
        Center = 8
    }

    /// <summary>
    /// AutoSource is 0, so a default value means UseSource. UseDest and Ask alias AutoDestination
    /// (1) and Manual (2).
    /// </summary>
    public enum EResolveConflictMethod
    {
        AutoSource = 0,
        AutoDestination = 1,
        Manual = 2,
        CannotResolve = 3,
        UseSource = AutoSource,
        UseDest = AutoDestination,
        Ask = Manual
    }

    /// <summary>
    /// Node is 1 and Leaf is 2 here, while ETreeSelectionMode has Leaf 1 and Node 2, so casting one
    /// enum to the other swaps them. Biz (0) and Both (3) agree. Multi (6) and Multiple (7) are
    /// separate values.
    /// </summary>
    public enum ESelectionMode
    {
        Biz = 0,
        Node = 1,
        Leaf = 2,
        Both = 3,
        FolderAndItem = 4,
        MostNodeWithSiblings = 5,
        Multi = 6,
        Multiple = 7,
        None = 8,
        SelectCheckBox = 9,
        Single = 10
    }

    /// <summary>
    /// Justify's 3 is the same number as Left | Right, so a bitwise test for Left or Right also
    /// matches Justify and each of its aliases, such as Top, Bottom or PageWidth.
    /// </summary>
    public enum ETextAnchor
    {
        Left = 1,
        Right = 2,
        Justify = 3,
        Center = 4,
        ExpandTextHorizontal = Justify,
        Column = Justify,
        Row = Justify,
        Top = Justify,
        MiddleCenter = Center,
        HorAndVertCenter = Center,
        // Names the book reports use; their headers span the page width
        FromLeft = Left, FromRight = Right, FromCenter = Center, CENTER = Center, HCenter = Center,
        PageWidth = Justify, Width = Justify, Group = Justify,
        // Names the treasury part uses
        CenterLeft = Left, DataBandLeft = Left, PageLeft = Left, ColumnStart = Left, BottomRight = Right, ColumnEnd = Right, OneBandWidth = Justify,
        // Names the payroll reports use
        Text = Left, Beginning = Left, TextAlignment = Right, Middle = Center, TopCenter = Center,
        LeftRight = Justify, TopJustified = Justify,
        // Names the inventory reports use
        West = Left, TopLeft = Left, IN_TOP_LEFT = Left, East = Right, TopRight = Right, MiddleRight = Right, ta_Right = Right,
        TOP_CENTER = Center, AFTER_CENTER = Center, CenterColumn = Center, Bottom = Justify, ta_None = Justify,
        // Names the sale part uses
        LeftTop = Left, BottomLeft = Left, Start = Left, End = Right, BottomCenter = Center,
        // Names the purchase part uses
        BeginningEndingCenter = Center, CenterCenter = Center, BOTTOM_CENTER = Center,
        CenterRight = Right, BOTTOM_RIGHT = Right, COLUMN_HEADER = Justify
    }

    /// <summary>
    /// Most aliases fold into Cluster (3), so code branching on this enum sees only Self, Child,
    /// Parent, Cluster, AllChild and AllParent. OwnSelf and SELF are Self (0), which is also the
    /// default value.
    /// </summary>
    public enum ETreePart
    {
        Self = 0,
        Child = 1,
        Parent = 2,
        Cluster = 3,
        AllChild = 4,
        AllParent = 5,
        Node = Cluster,
        // Names callers use for a listed node together with everything under it
        Direct = Cluster,
        Root = Cluster,
        Descendents = Cluster,
        Element = Cluster,
        // Names the inventory uses: a listed node with everything under it, or the listed node alone
        A = Cluster, Leaves = Cluster, OwnSelf = Self,
        // Names the sale part uses
        SELF = Self, All = Cluster, Leaf = Cluster, LeafBizRef = Cluster,
        // Names the purchase part uses for a listed node with everything under it
        ePersist = Cluster, big = Cluster,
        // Names the web part uses
        ALL = Cluster, LeafTree = Cluster, TreeLeaf = Cluster, NODE_LEAF = Cluster
    }

    public enum ETreeSelectionMode
    {
        Biz = 0,
        Leaf = 1,
        Node = 2,
        Both = 3
    }

    /// <summary>
    /// Values run from 0 to 23, except that no member is 5. QuickNewLeaf and NewLeaf alias QuickNew
    /// (4) and New (6), and ReportReview aliases Review (2).
    /// </summary>
    public enum EViewAction
    {
        Other = 0,
        Manage = 1,
        Review = 2,
        View = 3,
        QuickNew = 4,
        QuickNewLeaf = QuickNew,
        New = 6,
        NewFromFile = 7,
        QuickEdit = 8,
        Edit = 9,
        QuickDelete = 10,
        Delete = 11,
        NewRoot = 12,
        QuickNewNode = 13,
        NewNode = 14,
        NewLeaf = New,
        Copy = 15,
        Cut = 16,
        Paste = 17,
        Move = 18,
        MoveTo = 19,
        MergeTo = 20,
        ImportFrom = 21,
        Report = 22,
        ConvertToFile = 23,
        // The web treasury's name for a factory's review report
        ReportReview = Review
    }

    public enum EViewType
    {
        Form = 0,
        Report = 1
    }

    /// <summary>
    /// Member names are SQL Server column type names, with @ letting int, float and decimal serve
    /// as identifiers. The numbers are this enum's own sequence from 0 to 19, not SqlDbType values.
    /// </summary>
    public enum FieldType
    {
        none = 0,
        nchar = 1,
        nvarchar = 2,
        @int = 3,
        numeric = 4,
        bit = 5,
        datetime = 6,
        @float = 7,
        smallint = 8,
        bigint = 9,
        tinyint = 10,
        binary = 11,
        varbinary = 12,
        ntext = 13,
        real = 14,
        varchar = 15,
        @decimal = 16,
        image = 17,
        smalldatetime = 18,
        uniqueidentifier = 19
    }

    /// <summary>
    /// Sizes are steps relative to Default (0), from XXSmall (-3) to XXLarge (3), and the aliases
    /// fold into these steps. For example, Tiny, Smallest and UltraSmall are all -3.
    /// </summary>
    public enum FontSize
    {
        XXSmall = -3,
        XSmall = -2,
        Small = -1,
        Default = 0,
        Medium = 1,
        Large = 1,
        XLarge = 2,
        XXLarge = 3,
        Smaller = Small,
        Normal = Default,
        Larger = Large,
        // Names the book reports use
        Fixed = Default, MEDIUM = Medium, LARGE = Large, SMALL = Small, Size1 = Small,
        ExtraSmall = XSmall, VerySmall = XSmall, XS = XSmall, Tiny = XXSmall,
        // Names the treasury part uses
        medium = Medium,
        // Names the payroll reports use
        Smaller2 = XSmall, Smaller3 = XXSmall, Smallest = XXSmall, TinyFont = XXSmall,
        // Names the inventory reports use
        fsSmall = Small, fsSmaller = Small, _1 = Small, _2 = XSmall, VSmall = XSmall, SuperSmall = XXSmall, XXS = XXSmall,
        // Names the sale part uses
        AutoFit = Default, UltraSmall = XXSmall,
        // Names the purchase part uses
        SMALLER = Small
    }

    /// <summary>
    /// Values run from Text (0) to TreeLookup (21) without gaps or aliases, so
    /// default(FormFieldType) is Text.
    /// </summary>
    public enum FormFieldType
    {
        Text = 0,
        Number = 1,
        Currency = 2,
        Date = 3,
        Check = 4,
        CheckList = 5,
        Ratio = 6,
        List = 7,
        Tree = 8,
        Amount = 9,
        Bank = 10,
        Combo = 11,
        DateFromTo = 12,
        DateRange = 13,
        Document = 14,
        Good = 15,
        ListOfString = 16,
        Lookup = 17,
        NumberRange = 18,
        TextBox = 19,
        TextFromTo = 20,
        TreeLookup = 21
    }
}
