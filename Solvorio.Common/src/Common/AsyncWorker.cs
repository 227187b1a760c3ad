// AsyncWorker: the runner a host assigns to an AsyncTask; its title heads the task's tooltip.
namespace Solvorio.Common
{
    public class AsyncWorker
    {
        public string Title { get; set; }
    }
}
