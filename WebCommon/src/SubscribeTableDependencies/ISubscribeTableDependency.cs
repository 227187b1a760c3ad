/*
 * Contract for a service that subscribes to table changes from a connection string, exposes its
 * table dependency, and reports changes through OnChanged.
 */
using TableDependency.SqlClient.Base.Abstracts;

namespace WebCommon.SubscribeTableDependencies;


public delegate void CalrenorChangedEventHandler(object entity);

public interface ISubscribeTableDependency 
{
    void SubscribeTableDependency(string connectionString);
    ITableDependency SqlTableDependency { get; set; }
    
    event CalrenorChangedEventHandler OnChanged;
}
