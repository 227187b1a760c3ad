/*
 * Extends NHibernate's persistent set so it can also act as a non-generic ICollection for binding.
 * Once NHibernate initialises it, the set keeps the collection persister and registers itself with
 * its wrapped BindingSet<T>. That persister is what lets Entries be called without arguments.
 */
using NHibernate;
using NHibernate.Proxy;
using System.Collections.Generic;
using NHibernate.Collection.Generic;
using NHibernate.Persister.Collection;
using System;
using System.Collections;
using System.Linq;
using Solvorio.Common;
using NHibernate.Collection;
using NHibernate.Engine;
using NHibernate.Type;
using NHibernate.Util;

namespace Solvorio.Common
{
    [Serializable]
    public class PersistentBindingSet<T> : PersistentGenericSet<T>,  System.Collections.ICollection
    {

        private ICollectionPersister persister;
        /// <summary>
        /// The wrapped set is registered after the base call, which sets up WrappedSet. The cast
        /// requires the wrapped set to be a BindingSet&lt;T&gt;, and Entries only works after this
        /// method has run.
        /// </summary>
        public override void BeforeInitialize(ICollectionPersister persister, int anticipatedSize)
        {
            this.persister = persister;
            base.BeforeInitialize(persister, anticipatedSize);
            ((BindingSet<T>)(object)WrappedSet).RegisterParentSet(this);
        }
        public IEnumerable Entries()
        {
            return base.Entries(this.persister);
        }
       
        /// <summary>
        /// Writes the elements one after another starting at index. The array must have room for
        /// all of them.
        /// </summary>
        public void CopyTo(Array array, int index)
        {

            foreach (var item in this.WrappedSet)
            {
                array.SetValue(item, index++);
            }
        }
        public PersistentBindingSet(ISessionImplementor session, ISet<T> set) : base(session, set) { }
        public PersistentBindingSet(ISessionImplementor session) : base(session)
        {
        }

       
       
        object System.Collections.ICollection.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return base.IsSynchronized; }
        }
    }
}
