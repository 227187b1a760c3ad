/*
 * Holds a fixed catalogue of help entries for the functions and named values used in base-item
 * formula expressions. Each entry holds a numeric ID, the callable title, a description, one
 * description per parameter and a sample call. GetList builds and returns a fresh list on every
 * call, so callers may sort or filter it without affecting later calls. ParamDescriptionsTitle
 * joins the per-parameter descriptions into one comma-separated string for display. Entries are
 * added in a fixed order that is not strictly ID order, and several titles appear more than once
 * with different parameter lists.
 */
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;

namespace Solvorio.Human
{
    public class BaseItemFunctionGuide
    {
        /// <summary>
        /// Stores the arguments as given, without validation; the paramDescription array is kept by
        /// reference, so changing it later also changes ParamDescription and
        /// ParamDescriptionsTitle.
        /// </summary>
        public BaseItemFunctionGuide(int id, string title, string description, string[] paramDescription
            , string instance)
        {
            this.ID = id;
            this.Title = title;
            this.Description = description;
            this.ParamDescription = paramDescription;
            this.Instance = instance;
        }

        /// <summary>
        /// ID is the only key that tells entries apart: GetList assigns unique values from 1 to 74,
        /// but not in insertion order (74 sits between 29 and 30).
        /// </summary>
        public int ID { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// One element per parameter of the described function; entries with no parameters use a
        /// single empty string rather than an empty array, which keeps ParamDescriptionsTitle from
        /// throwing.
        /// </summary>
        public string[] ParamDescription { get; set; }

        /// <summary>
        /// Computed on every read by folding the array with ", " between elements: {"a", "b", "c"}
        /// gives "a, b, c", a one-element array returns that element unchanged, and {""} yields "".
        /// Aggregate without a seed throws InvalidOperationException for an empty array and
        /// ArgumentNullException for null, so ParamDescription must hold at least one element.
        /// </summary>
        public string ParamDescriptionsTitle
        {
            get { return ParamDescription.Aggregate((a, b) => a + ", " + b); }
        }

        /// <summary>
        /// Sample usage text shown alongside the entry; it is an empty string for the entries that
        /// take no arguments.
        /// </summary>
        public string Instance { get; set; }

        /// <summary>
        /// Nothing is cached, so every call allocates all 74 entries again and returns a list the
        /// caller owns outright.
        /// </summary>
        public static IList<BaseItemFunctionGuide> GetList()
        {
            var ls = new List<BaseItemFunctionGuide>();
            // The account-based entries take one parameter, and every one of their samples passes
            // the same literal argument 70011.
            ls.Add(new BaseItemFunctionGuide(1, "Remain", "استخراج مانده يک حساب معين برای تفصیلی پرسنل از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "Remain(70011)"));

            ls.Add(new BaseItemFunctionGuide(2, "MRemain", "استخراج مانده يک حساب معين برای تفصیلی پرسنل تا آخر ماه جاری از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "MRemain(70011)"));

            // Same title as entry 2 but with a second parameter, so ParamDescriptionsTitle joins
            // two descriptions and the sample passes two arguments.
            ls.Add(new BaseItemFunctionGuide(3, "MRemain", "استخراج مانده يک حساب معين برای تفصیلی پرسنل تا روز مشخصی از ماه جاری از اسناد غير پیش‌نويس",
                new[] { "کد حساب معین", "روز" }, "MRemain(70011, 15)"));

            ls.Add(new BaseItemFunctionGuide(4, "OldRemain", "استخراج مانده يک حساب معين براي تفصیلی پرسنل تا آخر ماه قبل از اسناد غير پیش‌نويس",
                new[] { "کد حساب معین" }, "OldRemain(70011)"));

            ls.Add(new BaseItemFunctionGuide(5, "AccMRemain", "استخراج مانده يک حساب معين بدون در نظر گرفتن تفصیلی پرسنل تا آخر ماه جاری از اسناد غير پیش‌نویس",
                new[] { "کد حساب معین" }, "AccMRemain (70011)"));

            ls.Add(new BaseItemFunctionGuide(6, "Debit", "استخراج گردش بدهكار يک حساب معين برای تفصیلی پرسنل از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "Debit(70011)"));

            ls.Add(new BaseItemFunctionGuide(7, "Credit", "استخراج گردش بستانکار یک حساب معين برای تفصیلی پرسنل از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "Credit(70011)"));

            ls.Add(new BaseItemFunctionGuide(8, "MDebit", "استخراج گردش بدهكار يک حساب معين برای تفصیلی پرسنل تا آخر ماه جاری از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "MDebit(70011)"));

            ls.Add(new BaseItemFunctionGuide(9, "MCredit", "استخراج گردش بستانکار یک حساب معين برای تفصیلی پرسنل تا آخر ماه جاری از اسناد غير پيش‌نويس",
                new[] { "کد حساب معین" }, "MCredit(70011)"));

            // The loan-related entries take a single code parameter, and their samples pass a
            // literal code.
            ls.Add(new BaseItemFunctionGuide(10, "DebtsCount", "تعداد وام‌های دریافت شده پرسنل",
                new[] { "كد نوع  وام" }, "DebtsCount(3)"));

            ls.Add(new BaseItemFunctionGuide(11, "DebtRemain", "مانده وام پرسنل",
                new[] { "كد نوع  وام" }, "DebtRemain(3)"));

            ls.Add(new BaseItemFunctionGuide(12, "Due", "مقدار قسط یک وام در ماه جاری",
                new[] { "كد نوع  وام" }, "Due(3)"));

            // Entries 13 and 14 share the title Round and differ only in parameter count, so a
            // lookup by title alone is ambiguous; only ID tells them apart.
            ls.Add(new BaseItemFunctionGuide(13, "Round", "گرد کردن مقادیر اعشار",
                new[] { "مقدار مورد نظر جهت رند کردن" }, "Round(hp*ek)"));

            ls.Add(new BaseItemFunctionGuide(14, "Round", "گرد کردن مقادیر اعشار",
                new[] { "مقدار مورد نظر جهت گرد کردن", "تعداد ارقام اعشار پس از گرد کردن" }, "Round(hp*ek, 2)"));

            // Three parameter descriptions, in the same order as the three comma-separated
            // arguments in the sample call.
            ls.Add(new BaseItemFunctionGuide(15, "Iif", "انتخاب یکی از دو مقدار براساس مقدار شرطی",
                new[] { "عبارت شرطی", "عبارت برگشتی در حالت درست", "عبارت برگشتی در حالت نادرست" }, "Iif(hp<1000000, hp*1.2, hp)"));

            ls.Add(new BaseItemFunctionGuide(16, "Hour", "محاسبه ساعت از دقيقه",
                new[] { "یک مقدار عددی صحیح بر حسب دقيقه" }, "Hour(160)"));

            ls.Add(new BaseItemFunctionGuide(17, "Abs", "محاسبه قدر مطلق",
                new[] { "یک مقدار عددی" }, "Abs(hp)"));

            // Tax appears here with one parameter and again as entry 41 with none, so the same
            // title covers two call forms.
            ls.Add(new BaseItemFunctionGuide(18, "Tax", "محاسبه مالیات یک مقدار خاص (به روش ماهانه)",
                new[] { "یک مقدار عددی" }, "Tax(8000000)"));

            ls.Add(new BaseItemFunctionGuide(19, "Row", "گرفتن نتیجه محاسبه شده سطرهای قبلی (قابل استفاده در طراحی گزارشات فرمی كاربر و همچنین تنظيمات فایل مالیات)",
                new[] { "شماره سطر" }, "Row(3)"));

            ls.Add(new BaseItemFunctionGuide(20, "Floor", "بزرگترين عدد صحیح کوچکتر یا مساوی با عدد اعشاری داده شده",
                new[] { "مقداری عددی" }, "Floor(hp)"));

            ls.Add(new BaseItemFunctionGuide(21, "Pos", "بازگرداندن مقدار در صورت مثبت بودن - بازگرداندن صفر در صورت منفی بودن",
                new[] { "یک مقدار عددی" }, "Pos(hp)"));

            // From here on, most entries describe named values rather than calls: each has a
            // single empty parameter description and an empty Instance, so both
            // ParamDescriptionsTitle and the sample read as empty strings.
            ls.Add(new BaseItemFunctionGuide(22, "Bmsbs", "حق بيمه سهم بيمه شده",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(23, "Bmskf", "حق بيمه سهم كارفرما",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(24, "Bmb", "حق بيمه بيكاري",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(25, "Bmskk", "حق بيمه سختي كار",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(26, "Bmrk", "روزهاي كاركرد",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(27, "Bmdr", "دستمزد روزانه",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(28, "Bmdm", "دستمزد ماهانه",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(29, "Bmmmb", "مزاياي ماهانه مشمول",
                new[] { "" }, ""));

            // ID 74 is inserted here, out of numeric sequence, so list position is not ID order;
            // code that needs ID order must sort explicitly.
            ls.Add(new BaseItemFunctionGuide(74, "BmJmdm", "جمع دستمزد و مزاياي ماهانه مشمول",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(30, "BmJmkm", "جمع دستمزد و مزاياي مشمول و غير مشمول",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(31, "Bmsk", "ساير كسور",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(32, "Bmmgp", "مانده قابل پرداخت",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(33, "Bmps", "پايه سنوات",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(34, "Bmht", "حق تاهل",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(35, "JmK", "جمع كسورات",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(36, "JmM", "جمع مزايا",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(37, "JmP", "خالص پرداختي",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(38, "JmA", "جمع اقساط",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(39, "Maliat", "ماليات پرداختي",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(40, "DMM", "درآمد مشمول ماليات",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(41, "Tax", "ماليات را بر اساس مقدار آيتم مشمول ماليات (DMM) طبق جدول مالياتی به روش سالانه محاسبه ميكند",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(42, "HasInsure", "تعيين كننده اينكه پرسنل، در ماه جاری بيمه دارد يا خير",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(43, "HasTax", "تعيين كننده اينكه پرسنل، در ماه جاری ماليات دارد يا خير",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(44, "InsureDays", "محاسبه سابقه روز بيمه پرسنل از ابتدا (با احتساب سابقه قبلي) تا قبل از ماه جاري از آيتم Bmrk",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(45, "InsureType", "کد نوع بيمه پرسنل به صورت عددی",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(46, "NMonth", "تعداد ماه سابقه کار پرسنل از تاريخ شروع به کار تا ماه جاری",
                new[] { "" }, ""));

            // Titles ending in "…" are prefixes to which an item name is appended; the Instance
            // shows the prefix applied to hp, so Diff followed by hp gives DiffHp.
            ls.Add(new BaseItemFunctionGuide(47, "Diff…", "استخراج مقدار تعديل آيتم در ماه جاری",
                new[] { "" }, "DiffHp"));

            ls.Add(new BaseItemFunctionGuide(48, "B4…", "استخراج جمع مقادير ماههای قبل يك آيتم، از اول سال تا ماه قبل با در نظر گرفتن تاريخ شروع به کار ",
                new[] { "" }, "B4hp"));

            ls.Add(new BaseItemFunctionGuide(49, "Year…", "استخراج جمع مقادير ماههای قبل يك آيتم، از اول سال تا ماه قبل بدون در نظر گرفتن تاريخ شروع به کار",
                new[] { "" }, "Yearhp"));

            ls.Add(new BaseItemFunctionGuide(50, "AB4INS…", "استخراج جمع مقادير ماههای قبل يك آيتم که تيک بيمه دارند ، از ابتدا تا ماه قبل",
                new[] { "" }, "AB4INShp"));

            ls.Add(new BaseItemFunctionGuide(51, "AB4…", "استخراج جمع مقادير ماههای قبل يك آيتم، از ابتدا تا ماه قبل بدون در نظر گرفتن تاريخ شروع به کار",
                new[] { "" }, "AB4hp"));

            ls.Add(new BaseItemFunctionGuide(52, "B4C…", "استخراج تعداد مقادير ماههای قبل يك آيتم، از اول سال تا ماه قبل",
                new[] { "" }, "B4Chp"));

            ls.Add(new BaseItemFunctionGuide(53, "AB4C…", "استخراج تعداد مقادير ماههای قبل يك آيتم، از ابتدا تا ماه قبل",
                new[] { "" }, "AB4Chp"));

            ls.Add(new BaseItemFunctionGuide(54, "EmpCount…", "شمارش کل پرسنل ماه جاری که يک آيتم مشخص آنها غير صفر است",
                new[] { "" }, "EmpCountHp"));

            ls.Add(new BaseItemFunctionGuide(55, "EmpSum…", "جمع مقدار یک آیتم کل پرسنل ماه جاری",
                new[] { "" }, "EmpSumHp"));

            // The braces in the title mark where the item name goes, before or after the fixed
            // text; the Instance shows the placeholder replaced by hp.
            ls.Add(new BaseItemFunctionGuide(56, "{item}yyyymm", "استخراج مقدار آيتم در يک ماه خاص ",
                new[] { "" }, "hp139004"));

            ls.Add(new BaseItemFunctionGuide(57, "Prev{item}", "استخراج مقدار آيتم در ماه قبل ",
                new[] { "" }, "Prevhp"));

            // The date entries are described as eight-digit numbers, and their sample values are
            // written inside the description text rather than in Instance.
            ls.Add(new BaseItemFunctionGuide(58, "StartDate", "تاريخ شروع به كار پرسنل بصورت يك عدد 8 رقمي مثال: 13750912",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(59, "EndDate", "تاريخ پايان كار پرسنل بصورت يك عدد 8 رقمي مثال: 13750912",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(60, "Today", "تاريخ روز جاري بصورت يك عدد 8 رقمي مثال: 13901112",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(61, "DebtsRemain", "جمع مانده وام های پرسنل",
                new[] { "" }, ""));

            // DebtsCount also appears as entry 10 with a code parameter; this second entry takes
            // no parameter.
            ls.Add(new BaseItemFunctionGuide(62, "DebtsCount", "تعداد وام های دريافت شده پرسنل",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(63, "Year", "سال جاری بصورت يک عدد چهار رقمی",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(64, "Month", "ماه جاری بصورت يک عدد مابين 1 تا 12",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(65, "MonthDays", "تعداد روزهاي ماه جاری",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(66, "IsEndMonth", "مشخص کننده اينکه آيا ماه جاري، ماه پايان کار شخص است يا نه",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(67, "IsStartMonth", "مشخص کننده اينکه آيا ماه جاري، ماه شروع کار شخص است يا نه",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(68, "StartDay", "روز شروع کار",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(69, "Taxmpt", "مبلغ معافيت مالياتي ماهانه طبق جدول مالياتي ماه جاري",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(70, "EmpTaxmpt", "درصد معافيت مالياتي پرسنل در ماه جاري (يك عدد مابين 0 تا 1)",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(71, "PayeSanavat", "محاسبه پايه سنوات روزانه بر اساس سابقه روز کارکرد بيمه ",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(72, "PayeSanavatKol", "محاسبه پايه سنوات روزانه بر اساس سابقه روز کارکرد بيمه بعلاوه مقدار سابقه قبلی بيمه",
                new[] { "" }, ""));

            ls.Add(new BaseItemFunctionGuide(73, "PayeSanavatKargah", "محاسبه پايه سنوات روزانه بر اساس سابقه روز کارکرد بيمه در کارگاه جاری",
                new[] { "" }, ""));

            // The caller receives the only reference to this list, so adding or removing entries
            // affects nothing else.
            return ls;
        }
    }
}
