/*
 * Represents a person leaf in the person tree that wraps a person business object (BizRef). Most
 * properties read from BizRef when it is set and fall back to the node's own stored values when it
 * is not. Validation and saving run the base node first and then cascade to BizRef. Instances come
 * from New, either inside a private session or inside a session the caller owns.
 */
using System;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate.Linq;
using NHibernate;
using NHibernate.Classic;
using Solvorio.Report;
using Solvorio.AccessControl;
using NHibernate.Criterion;
using NHibernate.Mapping;

namespace Solvorio.Person
{
	public class CPersonLeaf : CPersonNode, IPersonLeaf, ICustomerLeaf, IVendorLeaf
	{
		/// <summary>
		/// Opens its own session, builds the leaf through the session-taking overload, and closes
		/// the session before returning.
		/// </summary>
		public static new CPersonLeaf New(IPersonNode xParent)
		{
			DBSession dbs = new DBSession(false);
			CPersonLeaf r = New(xParent, dbs);
			dbs.Close();
			return r;
		}
		public static new CPersonLeaf New(IPersonNode xParent, DBSession dbs)
		{
			CPersonLeaf r = new CPersonLeaf();
			r.Init(xParent, dbs);
			return r;
		}

		public virtual new IPerson BizRef
		{
			get { return base.BizRef as IPerson; }
			set { base.BizRef = value; }
		}

		public override string Name
		{
			get
			{ 
				// Appends the trimmed subscription number only when the flag is on and BizRef has
				// a non-empty one. For example, Name "A" with SubscriptionNo " 12 " gives "A
				// (12)". With no BizRef the result is null.
				return AccessMgr.UseMarketAsVaset && !BizRef?.SubscriptionNo.Empty()==true ? this.BizRef.Name+" ("+this.BizRef.SubscriptionNo.Trim()+")" : BizRef?.Name; 
			}
			set
			{
				//dummy henceforth Leaf's value changed by BizRef 
			}
		}

		public override string DisplayNameSubSbCode => (BizRef as CPerson)?.DisplayNameSubSbCode;

		public override EPersonType PersonType
		{
			get => BizRef?.PersonType ?? base.PersonType;
			// Writes are kept only while there is no BizRef, because the getter reports BizRef's
			// type once it exists.
			set
			{ 
				if (BizRef==null)
					base.PersonType = value;
			}
		}

		public override long Code
		{
			get => BizRef?.Code ?? base.Code;
			// Unlike PersonType, a write is passed on to BizRef when one is attached.
			set
			{
				if (BizRef!=null)
					BizRef.Code = value;
				else
					base.Code = value;
			}
		}

		public override string Comments
		{
			// Reads straight from BizRef with no null check, so BizRef must be set first; writes
			// are ignored.
			get { return BizRef.Comments; }
			set { }
		}

		public override bool IsIdle
		{
			get { return BizRef.IsIdle; }
			set { }
		}

		public string BizRefSubSbCode => SubSb?.Code.ToString();

		public bool BizRefHasTaxGov => BizRef?.HasTaxGov == true;

		public virtual CSubSb GetNewSubSb()
		{
			return CalrenorOther.RunWithDBSession((dbs) => GetNewSubSb(dbs));
		}

		public override void OnValidate(ISession s)
		{
			base.OnValidate(s);

			// Validates the wrapped object as well and merges its validation errors into this
			// leaf's own.
			CPersistable biz = BizRef as CPersistable;
			if (biz!=null)
			{
				biz.OnValidate(s);
				AddValidationException(biz);
			}
		}


		public override void Save(DBSession xDbs)
		{
			base.Save(xDbs);

			if (BizRef!=null)
			{
				// Links BizRef back to this leaf before saving it, after the base save has run.
				BizRef.Leaf = this;
				BizRef.Save(xDbs);
			}
		}



		public override string Description
		{
			get => BizRef!=null ? $"{BizRef.Tel} {BizRef.Address}" : base.Description;
		}

		public override string LogDocTitle => "* "+"شخص".Translate();

	}
}
