/*
 * Declares list-fetching delegates, plain and generic, and IFactoryWrapper, which joins IFactory
 * and IViewFactory and exposes the wrapped IFactory.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using NHibernate;

namespace Solvorio.Common
{
    public delegate IList GetBizList(object parameters);
    public delegate IList<T> GetBizList<T>(object parameters);
    
    public interface IFactoryWrapper : IFactory, IViewFactory
    {
        IFactory Factory { get; }
    }
}
