/*
 * Tax-book variants of the invoice and the reject invoice. Both delete their linked CInvDoc in the
 * same session before the base delete, and both turn off control of the referenced document on
 * status change.
 */
using System;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Inventory;
using NHibernate;
using NHibernate.Criterion;

namespace Solvorio.Sale
{
    public class CTaxBookInvoice : CInvoice
    {
        public override void OnLoad(ISession s, object id)
        {
            base.OnLoad(s, id);
        }
        /// <summary>
        /// InvDoc is deleted first, and then the base class decides the veto result.
        /// </summary>
        public override NHibernate.Classic.LifecycleVeto OnDelete(ISession s)
        {
            this.InvDoc.Delete(s);
            return base.OnDelete(s);
        }
        public override Boolean OnChangeStatusControlRefDoc => false;
        public CInvDoc InvDoc { get; private set; }
    }

    public class CTaxBookRejectInvoice : CRejectInvoice
    {
        public override void OnLoad(ISession s, object id)
        {
            base.OnLoad(s, id);
        }

        public override NHibernate.Classic.LifecycleVeto OnDelete(ISession s)
        {
            this.InvDoc.Delete(s);
            return base.OnDelete(s);
        }
        public override Boolean OnChangeStatusControlRefDoc => false;
        public CInvDoc InvDoc { get; private set; }
    }
}
