/*
 * Watches the UserParam table and, on each insert, update or delete, clears the cached user
 * parameter for the changed row's key and raises OnChanged with that row. SubscribeTableDependency
 * starts the watcher and stores it in SqlTableDependency, and errors are only written to the
 * console.
 */
using System;
using Solvorio.Common;
using WebSolvorio.Infrastracture.SubscribeTableDependencies.Model;
using WebCommon.SubscribeTableDependencies;
using TableDependency.SqlClient;
using TableDependency.SqlClient.Base.Enums;
using Solvorio.Person;
using Solvorio.Inventory;
using Solvorio.AccessControl;
using UserParam = WebSolvorio.Infrastracture.SubscribeTableDependencies.Model.UserParam;

namespace WebSolvorio.SubscribeTableDependencies;

public class SubscribeUserParamTableDependency : ISubscribeTableDependency
{
  public TableDependency.SqlClient.Base.Abstracts.ITableDependency SqlTableDependency { get; set; }
  public event CalrenorChangedEventHandler OnChanged;
  public void SubscribeTableDependency(string connectionString)
  {
    var userParamDependency = new SqlTableDependency<UserParam>(connectionString);
    userParamDependency.OnChanged += (s, e) =>
    {
      if (e.ChangeType == ChangeType.None)
        return;

      // The cache entry for this key is cleared before OnChanged fires, so subscribers reacting to
      // the event run after the entry is dropped.
      Solvorio.Common.UserParam.ClearCache(e.Entity.Key);
      OnChanged?.Invoke(e.Entity);
    };
    userParamDependency.OnError += (s, e) =>
    {
      Console.WriteLine("UserParam SqlTableDependency error: " + e.Error.Message);
    };
    userParamDependency.Start(120, 180);

    SqlTableDependency = userParamDependency;
  }
}
