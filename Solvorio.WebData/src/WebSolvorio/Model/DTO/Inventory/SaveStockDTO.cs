using System.Text.Json.Serialization;
using WebCommon;
using Solvorio.Inventory;

namespace WebSolvorio.Model.DTO.Inventory
{
    /// <summary>
    /// انبار
    /// </summary>
    public class SaveStockDTO : CalrenorPersistableDTO
    {
        /// <summary>
        /// نام انبار
        /// </summary>
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        /// <summary>
        /// کد انبار
        /// </summary>
        [JsonPropertyName("Code")]
        public long Code { get; set; }
        /// <summary>
        /// آدرس انبار
        /// </summary>
        [JsonPropertyName("Address")]
        public string Address { get; set; }
        /// <summary>
        /// مسئول انبار
        /// </summary>
        [JsonPropertyName("Responsible")]
        public string Responsible { get; set; }
        /// <summary>
        /// آیا انبار در حالت تعدیلی قرار گرفته
        /// این حالت برای جلوگیری از انجام عملیاتی مثل خرید و فروش هنگام تعدیل اختلارع شده
        /// </summary>
        [JsonPropertyName("InAdjust")]
        public bool InAdjust { get; set; }
        /// <summary>
        /// آیا این موجودی مربوط به کالاهای تولیدی شرکت است
        /// </summary>
        [JsonPropertyName("IsProductStock")]
        public bool IsProductStock { get; set; }
        /// <summary>
        /// تاریخ تعدیل موجودی انبار
        /// </summary>
        [JsonPropertyName("AdjustDate")]
        public string AdjustDate { get; set; }
        /// <summary>
        /// محل استقرار انبار
        /// (بوسیله این فیلد می توانید تشخیص دهید این انبار در کجا قرار دارد)
        /// این امکان برای شرکت هایی است که دارای سایت خرید و یا سایت فروش در جایی متفاوت با شرکت اصلی خود هستند
        /// </summary>
        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }
        /// <summary>
        /// پارامتر کالای ورودی سایت
        /// </summary>
        [JsonPropertyName("GoodInSubSb")]
        public CalrenorDTO GoodInSubSb { get; set; }
        /// <summary>
        /// پارامتر کالای خروجی سایت
        /// این فیلد برای حم و نقل کالا از این انبار بین شعب شرکت بکار می رود
        /// </summary>
        [JsonPropertyName("GoodOutSubSb")]
        public CalrenorDTO GoodOutSubSb { get; set; }
        /// <summary>
        /// پارامتر کالای ورودی شرکت
        /// این فیلد برای حمل و نقل کالا از این انبار به سایت های خرید و فروش شرکت بکار می رود
        /// </summary>
        [JsonPropertyName("GoodInCenter")]
        public CalrenorDTO GoodInCenter { get; set; }
        /// <summary>
        /// پارامتر کالای خروجی شرکت
        /// این فیلد برای انتقال کالا بین این انبار با سایر انبارهای شرکت بکار می رود
        /// </summary>
        [JsonPropertyName("GoodOutCenter")]
        public CalrenorDTO GoodOutCenter { get; set; }
        /// <summary>
        /// این فیلد شامل کد گره هایی از برنامه کالاهاست که می توان در این انبار قرار داد
        /// </summary>
        [JsonPropertyName("GoodGroupKeys")]
        public int[] GoodGroupKeys { get; set; }
        //==================================================

        
    }

}
