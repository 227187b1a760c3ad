/*
 * Tells NHibernate how to create, wrap, query and copy collections of BindingSet<T>. Bare sets
 * come from Instantiate, and session-bound ones are PersistentBindingSet<T>. Membership and
 * position checks treat the collection as a non-generic IList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Collection;
using NHibernate.Engine;
using NHibernate.Persister.Collection;
using NHibernate.UserTypes;

namespace Solvorio.Common
{
	public class BindingSetType<T> : IUserCollectionType
	{
		public bool Contains(object collection, object entity)
		{
			IList list = (IList)collection;
			return list.Contains(entity);
		}

		public IEnumerable GetElements(object collection)
		{
			return (IEnumerable)collection;
		}

		/// <summary>
		/// Returns the boxed int from IList.IndexOf, which is -1 when the entity is absent.
		/// </summary>
		public object IndexOf(object collection, object entity)
		{
			IList list = (IList)collection;
			return list.IndexOf(entity);
		}

		public object Instantiate()
		{
			return new BindingSet<T>();
		}

		public object Instantiate(int anticipatedSize)
		{
			return new BindingSet<T>();
		}

		public IPersistentCollection Instantiate(ISessionImplementor session, ICollectionPersister persister)
		{
			return new PersistentBindingSet<T>(session);
		}

		/// <summary>
		/// Clears the target first, so it ends up holding exactly the original's elements in
		/// enumeration order; copyCache, persister and owner play no part in the copy.
		/// </summary>
		public object ReplaceElements(
			object original,
			object target,
			ICollectionPersister persister,
			object owner,
			IDictionary copyCache,
			ISessionImplementor session)
		{
			IList targetList = (IList)target;
			targetList.Clear();

			foreach (object o in (IEnumerable)original)
			{
				targetList.Add(o);
			}
			return targetList;
		}

		public IPersistentCollection Wrap(ISessionImplementor session, object collection)
		{
			return new PersistentBindingSet<T>(session, (ISet<T>)((IList)collection).Cast<T>());
		}
	}
}
