/*
 * Represents a receipt subject as a node in a tree. Leaves must carry an account and may also
 * reference a center and a sub-ledger entry. The static New overloads create instances, setting
 * the leaf flag before Init attaches the node to its parent. The tree base reaches them through
 * OnNewLeaf and OnNewNode. The Code and ID properties let queries read and set the references as
 * plain numbers.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Treasury {
    //موضوع دريافت
    public class CRcvSbj : CTree<CRcvSbj>, ISbj {

        /// <summary>
        /// Opens its own database session and hands off to the overload that takes one, for callers
        /// that have no session.
        /// </summary>
        public static CRcvSbj New(CRcvSbj parent, bool isLeaf) {
            return CalrenorOther.RunWithDBSession<CRcvSbj>((dbs) => {
                return New(parent, isLeaf, dbs);
            }, false);
        }

        public static CRcvSbj New(CRcvSbj parent, bool isLeaf, DBSession dbs) {
            // IsLeaf is set in the initializer so it is already known when Init runs with the
            // parent.
            CRcvSbj rcvSbj = new CRcvSbj() { IsLeaf = isLeaf };
            rcvSbj.Init(parent, dbs);
            return rcvSbj;
        }

        protected override CRcvSbj OnNewLeaf(object param) { return New((CRcvSbj)param, true); }
        protected override CRcvSbj OnNewNode(object param) { return New((CRcvSbj)param, false); }

        public bool IsForceDetail { get; set; }

        public CAccount Account { get; set; }
        public CCenter Center { get; set; }
        public CSubSb SubSb { get; set; }

        public string AccountDsc { get { return Account?.DisplayName; } }
        public string SubSbDsc { get { return SubSb?.DisplayName; } }
        //user linq column
        public string NameWithAccount {
            get {
                // Only a leaf with an account shows it in brackets. For example, Name "Rent" with
                // account "Bank" gives "Rent ( Bank )".
                if (IsLeaf && Account != null) {
                    return Name + " ( " + AccountDsc + " )";
                } else {
                    return Name;
                }
            }
        }



        //user query column            
        public int AccountID {
            // Reads 0 when no account is set, so an empty reference shows as ID 0.
            get { return Account?.ID ?? 0; }
            set { Account = Get<CAccount>(value); }
        }

        public int SubSbID {
            get { return SubSb?.ID ?? 0; }
            set { SubSb = Get<CSubSb>(value); }
        }

        public long SubSbCode {
            get { return SubSb?.Code ?? 0; }
            // Looks up the sub-ledger entry by its Code through a filter string rather than by ID.
            set { SubSb = Get<CSubSb>("{0}.Code=" + value.ToString()); }
        }

        public long AccountCode {
            get { return Account?.Code ?? 0; }
            set { Account = CPersistable.Get<CAccount>("{0}.Code=" + value.ToString()); }
        }

        public override void OnValidate(NHibernate.ISession s) {
            base.OnValidate(s);
            AddValidationException(ValidateExistByField(s, this, "عنوان".Translate(), "Name", true, false, true));
            // A leaf without an account fails validation; group nodes need none.
            if(IsLeaf && Account==null) {
                AddValidationException("حساب معين وارد نشده است".Translate());
            }
        }
        
        //user lookup properties
        public string PaySubjectClass { get; set; }
        public bool HasSubject { get { return !PaySubjectClass.Empty(); } }
        public string SubjectTitle { get { return CTreasuryMgr.getTitleOfStaredRcvSubject(PaySubjectClass); } }

        public virtual string TypeTitle { get { return "موضوع دريافت".Translate(); } }

    }
}
