using System.Text.Json.Serialization;

namespace WebCommon
{
    /// <summary>
    /// کلاس های مختص ارتباط با برنامه خارجی VB6، تحت وب و یا 
    /// کلاس های دریافت و ارسال داده
    /// </summary>
    public class CalrenorTreeSaveDTO : CalrenorDTO
    {
        /// <summary>
        /// کد در درختواره
        /// </summary>
        [JsonPropertyName("Code")]
        public long? Code { get; set; }
        /// <summary>
        /// نام در درختواره
        /// </summary>
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        /// <summary>
        /// شماره شناسایی پدر برگ یا گره در درختواره
        /// </summary>
        [JsonPropertyName("ParentID")]
        public int? ParentID { get; set; }
        /// <summary>
        /// شماره شناسایی بیزنس در درختواره
        /// </summary>
        [JsonPropertyName("BizRefID")]
        public int? BizRefID { get; set; }
        /// <summary>
        /// آیا برگ است یا گره
        /// </summary>
        [JsonPropertyName("IsLeaf")]
        public bool? IsLeaf { get; set; }

        //============================
        public CalrenorTreeSaveDTO()
        {
        }
    }
}
