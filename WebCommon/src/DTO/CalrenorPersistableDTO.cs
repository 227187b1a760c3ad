using System.Text.Json.Serialization;

namespace WebCommon
{
    /// <summary>
    /// کلاس های مختص ارتباط با برنامه خارجی VB6، تحت وب و یا 
    /// کلاس های دریافت و ارسال داده
    /// </summary>
    public class CalrenorPersistableDTO : CalrenorDTO
    {
        /// <summary>
        /// نسخه داده در پایگاه داده
        /// </summary>
        [JsonPropertyName("ObjVer")]
        public int ObjVer { get; set; }

        /// <summary>
        /// آیا از این موجودیت استفاده شده یا خیر
        /// </summary>
        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }
        //============================
        public CalrenorPersistableDTO()
        {
        }
    }
}
