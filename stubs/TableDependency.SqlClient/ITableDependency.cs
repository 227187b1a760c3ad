// Replacement for the SqlTableDependency package: the contract of a running table watcher.
namespace TableDependency.SqlClient.Base.Abstracts;

public interface ITableDependency : IDisposable
{
    void Start(int timeOut = 120, int watchDogTimeOut = 180);
    void Stop();
}
