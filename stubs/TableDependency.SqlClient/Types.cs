// Replacement for the SqlTableDependency package: the change kinds, event arguments, column and row filters that the
// web parts pass to SqlTableDependency<T>.
using System.Linq.Expressions;

namespace TableDependency.SqlClient.Base.Enums
{
    public enum ChangeType
    {
        None,
        Delete,
        Insert,
        Update
    }

    /// <summary>
    /// The statements that raise a notice.
    /// </summary>
    [Flags]
    public enum DmlTriggerType
    {
        Insert = 1,
        Update = 2,
        Delete = 4,
        All = Insert | Update | Delete
    }
}

namespace TableDependency.SqlClient.Base.EventArgs
{
    using TableDependency.SqlClient.Base.Enums;

    public class RecordChangedEventArgs<T> : System.EventArgs
    {
        public RecordChangedEventArgs(ChangeType changeType, T entity)
        {
            ChangeType = changeType;
            Entity = entity;
        }

        public ChangeType ChangeType { get; }

        /// <summary>
        /// The row after an insert or update, the removed row after a delete.
        /// </summary>
        public T Entity { get; }
    }

    public class ErrorEventArgs : System.EventArgs
    {
        public ErrorEventArgs(Exception error) => Error = error;

        public Exception Error { get; }
    }
}

namespace TableDependency.SqlClient.Base
{
    /// <summary>
    /// The columns whose change makes an update a notice; an update that leaves them all as they were raises none.
    /// </summary>
    public class UpdateOfModel<T>
    {
        internal readonly List<string> Members = new();

        public void Add(T model, params Expression<Func<T, object>>[] members)
        {
            foreach (var member in members)
            {
                var body = member.Body is UnaryExpression unary ? unary.Operand : member.Body;
                Members.Add(((MemberExpression)body).Member.Name);
            }
        }
    }
}

namespace TableDependency.SqlClient.Where
{
    /// <summary>
    /// Only changed rows for which the condition holds are notices.
    /// </summary>
    public class SqlTableDependencyFilter<T>
    {
        internal readonly Func<T, bool> Condition;

        public SqlTableDependencyFilter(Expression<Func<T, bool>> filter) => Condition = filter.Compile();
    }
}
