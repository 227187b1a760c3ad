/*
 * Declares CRptBill, an internal class in Solvorio.Distrib with no members of its own.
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
    class CRptBill
    {

    }

}
