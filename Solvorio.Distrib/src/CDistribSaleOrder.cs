/*
 * Adds a Bijak reference to the sale order so that distribution sale orders can be linked to a
 * bijak through IDistribSaleDoc.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Treasury;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Kernel;
using NHibernate.Collection.Generic;
using Solvorio.Sale;

namespace Solvorio.Distrib
{
    public class CDistribSaleOrder : CSaleOrder, IDistribSaleDoc
    {
        public virtual CBijak Bijak { get; set; }
    }
}
