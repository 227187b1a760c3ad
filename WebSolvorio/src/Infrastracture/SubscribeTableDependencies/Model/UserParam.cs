/*
 * Plain property bag with an integer ID and string Key and User values.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class UserParam
    {
        public int ID { get; set; }
        public string Key { get; set; }
        public string User { get; set; }
    }
}
