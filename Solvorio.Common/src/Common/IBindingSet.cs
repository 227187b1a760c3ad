// IBindingSet<T>: a bindable set (BindingSet<T>), which NHibernate maps as a set collection.
using System.Collections.Generic;

namespace Solvorio.Common
{
    public interface IBindingSet<T> : ISet<T>
    {
    }
}
