using System.Text.Json.Serialization;

namespace WebCommon
{
    /// <summary>
    /// کلاس های مختص ارتباط با برنامه خارجی VB6، تحت وب و یا 
    /// کلاس های دریافت و ارسال داده
    /// </summary>
    public class CalrenorDTO
    {
        /// <summary>
        /// کد شناسایی داده در برنامه کرنل
        /// </summary>
        [JsonPropertyName("ID")]
        public int ID { get; set; }

        //============================
        public CalrenorDTO()
        {
        }
    }
}
