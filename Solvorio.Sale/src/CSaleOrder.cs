/*
 * Represents a sale order document that can trace back to a proforma and carry sale bonds. The
 * proforma link is read through the parent of the reference document. Bonds are created through
 * CSaleBond.New and read back by a query on their RefDoc.
 */
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Market;
using NHibernate.Hql.Ast.ANTLR;

namespace Solvorio.Sale {
    public class CSaleOrder : CSaleDocBase, ISaleBondRef {
        /// <summary>
        /// True only when a reference document exists and its parent is a CProforma. A missing
        /// RefDoc gives false rather than an exception.
        /// </summary>
        public bool HasProforma => RefDoc?.ParentDoc is CProforma;

        public string HasProformaText => HasProforma ? "دارد".Translate() : "ندارد".Translate();

        public CProforma RefProforma => RefDoc?.ParentDoc as CProforma;

        public override string DocTypeTitle => CSaleMgr.SaleOrderTitle;

        public override string PluralDocTypeTitle => CSaleMgr.SaleOrdersTitle;

        public new static string DOC_TYPE => "SaleOrder";
        public override string LatinDocTypeTitle => DOC_TYPE;

        /// <summary>
        /// Virtual, so a derived order type can change how its bonds are created.
        /// </summary>
        public virtual CSaleBond NewBond() {
            return CSaleBond.New(this);
        }

        /// <summary>
        /// Each call opens and closes its own session. It returns the bonds whose RefDoc is this
        /// order, highest ID first.
        /// </summary>
        public IList<CSaleBond> GetBonds() {
            var session = new DBSession(false, true);
            var result =
                session.GetList<CSaleBond>("Select cc From CSaleBond cc Where cc.RefDoc.ID=" + ID.ToString() +
                                           " Order By cc.ID Desc");
            session.Close();
            return result;
        }
    }
}
