namespace Solvorio.Good
{
    /// <summary>
    /// Flat row joining a stock document line, the produced good, and one component from its
    /// formula.
    /// </summary>
    public class UsedBomItem
    {
        #region سند انبار ورودی و خروجی
        /// <summary>
        /// تاریخ سند
        /// </summary>
        public string DocDate { get; set; }
        /// <summary>
        /// شماره سند
        /// </summary>
        public int DocNo { get; set; }
        /// <summary>
        /// کد کالایی که ساخته می شود و قرار است برمبنای فرمول بندی آن
        /// مواد اولیه مصرف گردد
        /// </summary>
        public int GoodCode { get; set; }
        /// <summary>
        /// ای دی کالایی که ساخته می شود
        /// </summary>
        public int GoodID { get; set; }
        /// <summary>
        /// نام کالایی که ساخته می شود و قرار است برمبنای فرمول بندی آن
        /// مواد اولیه مصرف گردد
        /// </summary>
        public string GoodName { get; set; }
        /// <summary>
        /// نام واحد کالای کالایی که ساخته می شود 
        /// و قرار است برمبنای فرمول بندی آن 
        /// مواد اولیه مصرف گردد
        /// </summary>
        public string UnitName { get; set; }
        /// <summary>
        /// شماره واحد کالای کالایی که ساخته می شود 
        /// و قرار است برمبنای فرمول بندی آن 
        /// مواد اولیه مصرف گردد
        /// </summary>
        public int UnitID { get; set; }
        /// <summary>
        /// تعداد کالایی که ساخته می شود
        /// </summary>
        public double Qty { get; set; }
        /// <summary>
        /// تعداد کالای قابل فرمولبندی
        /// </summary>
        public double InvQty { get; set; }


        /// <summary>
        /// Without a summary; nothing shown sets or reads it.
        /// </summary>
        public double UnusedQty { get; set; }
        #endregion ساخت
        #region فرمولبندی
        /// <summary>
        /// کد جزء کالایی که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public int DetailGoodID { get; set; }
        /// <summary>
        /// کد جزء کالایی که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public int DetailGoodCode { get; set; }
        /// <summary>
        /// نام کالای جزء که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public string DetailGoodName { get; set; }
        /// <summary>
        /// نام واحد کالای جزء که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public string DetailUnitName { get; set; }
        /// <summary>
        /// شماره واحد کالای جزء که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public int DetailUnitID { get; set; }
        /// <summary>
        /// تعداد جزء که در فرمولبندی ساخت کالا از آن استفاده شده
        /// </summary>
        public double DetailQty { get; set; }
        /// <summary>
        /// ورودی
        /// </summary>
        public double QtyIn { get; set; }
        /// <summary>
        /// خروجی
        /// </summary>
        public double QtyOut { get; set; }
        /// <summary>
        /// انبار مصرف کالای اصلی و جزء برای رزور کردن انبار
        /// </summary>
        public int SubSbCode { get; set; }
        public int SubSbID { get; set; }
        public string SubSbName { get; set; }
        public double AmountIn { get; set; }
        public double AmountOut { get; set; }
        public int BatchID { get; set; }
        public int DetailBatchID { get; set; }
        public double UnitAmount { get; set; }
        #endregion فرمولبندی
    }
}
