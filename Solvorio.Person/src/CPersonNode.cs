/*
 * Represents a group node in the person tree. It carries a person type, which a new node copies
 * from its parent at Init, and an optional SubSb. It creates child groups and leaves, and it
 * requires group names to be unique. Before the base delete runs, it removes customer sale prices
 * that point to the node, and it supplies the fields used for logging.
 */
using System.Linq;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate.Linq;
using NHibernate;
using NHibernate.Classic;
using Solvorio.Report;
using Solvorio.Tree;
using Solvorio.AccessControl;
using NHibernate.Criterion;
using NHibernate.Mapping;
using Solvorio.Messenger;

namespace Solvorio.Person
{
    public class CPersonNode : CTree<IPersonNode, IPersonLeaf, IPerson>
				, IPersonNode
				, ICustomerNode
				, IVendorNode
				, ILoggable
    {
        public static new CPersonNode New(IPersonNode xParent)
        {
            return CalrenorOther.RunWithDBSession((dbs) => New(xParent, dbs));
        }
        public static new CPersonNode New(IPersonNode xParent, DBSession dbs)
        {
            CPersonNode r = new CPersonNode();
            r.Init(xParent, dbs);
            return r;
        }

		public virtual EPersonType PersonType { get; set; } 

		public bool IsReal
		{
			get => PersonType == EPersonType.Real;
			// Assigning false changes nothing; only true switches the type. The same holds for
			// IsLegal and IsBoth.
			set { if (value) PersonType = EPersonType.Real; }
		}
		
		public bool IsLegal
		{
			get => PersonType == EPersonType.Legal;
			set { if (value) PersonType = EPersonType.Legal; }
		}

		public bool IsBoth
		{
			get => PersonType == EPersonType.Both;
			set { if (value) PersonType = EPersonType.Both; }
		}


		public CSubSb SubSb { get; set; }


		/// <summary>
		/// Code 5 with Name "A" gives "5- A"; a Code of zero or less shows only the name.
		/// </summary>
		public override string DisplayName => Code > 0 ? Code+"- "+this.Name : this.Name;

		public virtual string DisplayNameSubSbCode => DisplayName;


		public override void Init(ITreeNode xParent, DBSession dbs)
        {
            base.Init(xParent, dbs);
            // A root node defaults to Real; any other node inherits its parent's type.
            this.PersonType = xParent==null ? EPersonType.Real : ((IPersonNode) xParent).PersonType;
		}

		/// <summary>
		/// Walks up from the parent, not from this node, to the nearest ancestor that has a SubSb.
		/// If none is found it falls back to CKernelMgr.PersonSubSbGroup. A leaf SubSb is returned
		/// as is; otherwise a new SubSb is created under it.
		/// </summary>
		public virtual CSubSb GetNewSubSb(DBSession dbs)
		{
			IPersonNode pm = this.Parent;
			while (pm!=null && pm.SubSb==null)
				pm = (IPersonNode) pm.Parent;

			CSubSb gpCode = pm != null ? pm.SubSb : null;
			if (gpCode == null)
				gpCode = CKernelMgr.PersonSubSbGroup;

			CSubSb sb = gpCode;
			return (sb != null && sb.IsLeaf) ? sb : CSubSb.New(sb, true, dbs);
		}


		public override void OnValidate(ISession s)
		{
			base.OnValidate(s);

			// The name must be unique only for group nodes; leaves skip this check.
			if (this.IsNode)
			{
				AddValidationException(ValidateExistByField(s, this, "نام گروه".Translate(), nameof(Name), true, false, true));

			}

		}

		protected override IPersonNode OnNewNode(object param)
		{
			return CPersonNode.New(this);
		}
		protected override IPersonNode OnNewLeaf(object param)
		{
			return CPersonLeaf.New(this);
		}


		public override LifecycleVeto OnDelete(ISession s)
		{
			// Runs only when the customer sale price entity is mapped. Flushing is turned off so
			// the delete query does not flush pending changes first, and the previous mode is
			// restored afterwards.
			if (HBFactory.Instance().Config.ClassMappings.Any(i => i.EntityName == "Solvorio.Market.CCustomerSalePrice"))
			{
				var flushMode = s.FlushMode;
				s.FlushMode = FlushMode.Never;

				s.Delete($"Select cs From CCustomerSalePrice cs Where cs.CustomerNode={this.ID}");

				s.FlushMode = flushMode;
			}
			return base.OnDelete(s);
		}



		public override string LogSystem => "SALE";

		public override string LogDocTitle => "گروه اشخاص".Translate();

		public override string LogDocDate => null;

		/// <summary>
		/// No document date is logged; the node's ID stands as the document number.
		/// </summary>
		public override long LogDocNo => this.ID;

		public override string LogDescription => this.Name;
	}

}
