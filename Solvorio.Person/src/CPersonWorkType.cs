/*
 * Stores a work-type record with a name, a numeric code and a tax flag, lists every record sorted
 * by name, and turns them into name/ID pairs for pickers. Validation runs the base checks first,
 * then hands Code and Name with their display labels to ValidateExistByField and adds each result
 * as a validation error; the ILoggable members supply the log fields.
 */
using Solvorio.Common;
using NHibernate;
using System.Collections.Generic;
using System.Linq;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Person
{
    [GetOrNew("Code", "Name", EGetOrNewConflictOptions.AlwaysUpdate, EGetOrNewMatchOptions.ByIdAndName)]
    public class CPersonWorkType : CPersistable, ILoggable
    {
        public string Name { get; set; }
        public long Code { get; set; }
        /// <summary>
        /// Starts true, so a new instance has HasTax set until a caller clears it.
        /// </summary>
        public bool HasTax { get; set; } = true;

        public static IList<CPersonWorkType> GetList()
        {
            return CPersistable.GetList<CPersonWorkType>("order by {0}.Name");
        }

        public static IList<TextValue> GetTextValueList()
        {
            return GetList().Select(x => new TextValue(x.Name, x.ID)).ToList();
        }

        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);

            AddValidationException(ValidateExistByField(s, this, "شماره", nameof(Code)));
            AddValidationException(ValidateExistByField(s, this, "عنوان", nameof(Name)));
        }

        #region ILoggable –––––– 

        public virtual string LogSystem => "Customer";
        public virtual string LogDocTitle => "زمينه فعاليت".Translate();
        public string LogDocDate => null;
        public virtual long LogDocNo => ID;
        public override string LogDescription => Name;

        #endregion
    }
}
