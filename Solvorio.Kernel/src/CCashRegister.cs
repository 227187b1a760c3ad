/*
 * Manages two kinds of register record kept in one type, told apart by the tag in Vals0: "Cash" or
 * "Baskol". GetCashList and GetBaskolList load the registers of one kind, ordered by ClientID and
 * then Name. When asked, they substitute a single unsaved new register if nothing was found.
 * NewCash and NewBaskol give that new register the next ClientID within its own kind. OnValidate
 * checks Name and ClientID through ValidateExistByField before the record is accepted.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Kernel
{
    [DataElement(Singular = "صندوق", Plural = "صندوق")]
    public class CCashRegister : CPersistable
    {
        [DataField(Display = "شماره صندوق", Order = 1, Required = true)]
        public int ClientID { get; set; }
        public string StClientID => ClientID.ToString();

        [DataField(Display = "نام صندوق", Order = 2, Required = true)]
        public string Name { get; set; }

        /// <summary>
        /// Joins ClientID and Name with five spaces between them, e.g. ClientID 3 and Name "A" give
        /// "3     A"; CPosDevice binds its register column to this text.
        /// </summary>
        [DataField(Display = "نام صندوق", Order = 2)]
        public string NameClientID => string.Format("{0}     {1}", ClientID, Name);

        public ISet<CPosDevice> Items { get; set; }

        /// <summary>
        /// Holds the kind tag "Cash" or "Baskol" that both the list queries and the max(ClientID)
        /// lookups filter on.
        /// </summary>
        public override string Vals0 { get; set; }

        public override string Vals1 { get; set; }

        public static IList<CCashRegister> GetCashList(bool addNewIfEmpty = false)
        {
            // The doubled braces keep a literal {0} placeholder in the interpolated string, so
            // GetList receives the same "{0}." alias form that Condition.Make is given.
            IList<CCashRegister> cashRegisters
                = CCashRegister.GetList<CCashRegister>($"{Condition.Make("{0}.Vals0", "Cash")} order by {{0}}.ClientID, {{0}}.Name");

            // The substituted register is not saved here; the caller gets it only when
            // addNewIfEmpty is true and the query returned null or an empty list.
            if (addNewIfEmpty
                && (cashRegisters == null || !cashRegisters.Any()))
                cashRegisters = new List<CCashRegister>() { CCashRegister.NewCash() };

            return cashRegisters;
        }

        public static CCashRegister NewCash()
        {
            CCashRegister cash = new CCashRegister() { Vals0 = "Cash" };
            // The maximum is taken over Cash registers only, so Cash and Baskol numbering run
            // independently of each other.
            object clientID = CCashRegister.Get<object, CCashRegister>(new QueryParam()
            {
                Select = "max({0}.ClientID)",
                Condition = Condition.Make("{0}.Vals0", "Cash")
            });

            // When the max query yields null because no register of this kind exists,
            // Convert.ToInt32 gives 0, so the first register gets ClientID 1; a current maximum of
            // 7 gives 8.
            cash.ClientID = 1 + System.Convert.ToInt32(clientID);
            return cash;
        }

        public static IList<CCashRegister> GetBaskolList(bool addNewIfEmpty = false)
        {
            IList<CCashRegister> baskolRegisters
                = CCashRegister.GetList<CCashRegister>($"{Condition.Make("{0}.Vals0", "Baskol")} order by {{0}}.ClientID, {{0}}.Name");

            if (addNewIfEmpty
                && (baskolRegisters == null || !baskolRegisters.Any()))
                baskolRegisters = new List<CCashRegister>() { CCashRegister.NewBaskol() };

            return baskolRegisters;
        }

        public static CCashRegister NewBaskol()
        {
            // Same steps as NewCash, but the tag and the max(ClientID) lookup are both limited to
            // Baskol registers.
            CCashRegister baskol = new CCashRegister() { Vals0 = "Baskol" };
            object clientID = CCashRegister.Get<object, CCashRegister>(new QueryParam()
            {
                Select = "max({0}.ClientID)",
                Condition = Condition.Make("{0}.Vals0", "Baskol")
            });

            baskol.ClientID = 1 + System.Convert.ToInt32(clientID);
            return baskol;
        }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            // Name and ClientID are each checked with empty and null values rejected and a
            // case-sensitive comparison; each result goes to AddValidationException.
            AddValidationException(CPersistable.ValidateExistByField(s, this, "عنوان".Translate(), "Name"
                                                                        , notAllowEmpty: true
                                                                        , notAllowNull: true
                                                                        , caseSensitive: true
                                                                        , format: null));

            AddValidationException(CPersistable.ValidateExistByField(s, this, "شناسه صندوق".Translate(), "ClientID"
                                                                        , notAllowEmpty: true
                                                                        , notAllowNull: true
                                                                        , caseSensitive: true
                                                                        , format: null));
        }
    }
}
