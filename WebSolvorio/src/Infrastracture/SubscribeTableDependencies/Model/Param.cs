/*
 * Plain property bag of three strings, PValue, PKey and User, with no behaviour.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class Param
    {
        public string PValue { get; set; }
        public string PKey { get; set; }
        public string User { get; set; }
    }
}
