/*
 * Row shape for the FYear table watcher; its properties map to columns by name, and both dates are
 * held as strings.
 */
namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class FYear
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Dsc { get; set; }
        public string EndDate { get; set; }
        public int Ordr { get; set; }
        public string StartDate { get; set; }
    }
}
