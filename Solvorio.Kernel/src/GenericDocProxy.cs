/*
 * Holds a document's header fields, which it fills by copying same-named, same-typed properties
 * from any persistable object by reflection, and then builds display strings from them. The static
 * CopyFrom creates the proxy and hands off to an instance CopyFrom. By default that copies only
 * the core document fields, and subclasses can override this to widen the set. Type and kind
 * titles and the currency settings come from the CKernelMgr singleton on every read, so those
 * values follow its state at the time they are read.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using System;
using System.Linq;
using System.Reflection;

namespace Solvorio.Kernel
{
    public class GenericDocProxy : PersistableProxy
    {
        /// <summary>
        /// Backing field for CurrentCurrency. A value of zero or below counts as unset, and the
        /// getter then falls back to the base currency.
        /// </summary>
        ECurrency currentCurrency;

        public override string ToString()
        {
            // The document description, followed by the ID placed into the translated pattern's
            // {0} placeholder.
            return DocDescription + " شناسه {0}".Translate(ID);
        }

        /// <summary>
        /// Creates TProxy through its parameterless constructor and fills it. When fields is null
        /// or empty, the virtual CopyFrom(obj) runs instead, so the most derived override decides
        /// the default field set.
        /// </summary>
        public static TProxy CopyFrom<TProxy>(IPersistable obj, params string[] fields) where TProxy : GenericDocProxy
        {
            var proxy = Activator.CreateInstance<TProxy>();
            if ((fields?.Length ?? 0) > 0)
                proxy.CopyFrom(obj, fields);
            else
                proxy.CopyFrom(obj);
            return proxy;
        }

        /// <summary>
        /// Copies every public property of this proxy, or only those named in fields. A property is
        /// copied only when obj has one with the same name and exactly the same type, and this
        /// proxy's property is writable; any other property is skipped.
        /// </summary>
        public void CopyFrom(IPersistable obj, params string[] fields)
        {
            var props = GetType().GetProperties().Cast<PropertyInfo>();
            if ((fields?.Length ?? 0) > 0)
            {
                // Every requested name must exist on this proxy's type, and matching is
                // case-sensitive. All unknown names are reported together in one exception, e.g.
                // fields {"DocNo","Foo"} fails naming only Foo.
                var unusedField = fields.Where(f => !props.Any(i => i.Name == f));
                if (unusedField.Any())
                    throw new Exception(string.Join(",", unusedField.Select(i => obj.GetType().FullName + "." + i)) + " Not Found");
                props = props.Where(i => fields.Contains(i.Name));
            }
            foreach (var i in props)
            {
                var otherProp = obj.GetType().GetProperty(i.Name);
                // The types must be exactly equal, so an int source is never copied into a long or
                // int? target.
                if (otherProp != null && (i.PropertyType == otherProp.PropertyType) && i.CanWrite)
                {
                    try
                    {
                        // Any exception from reading or writing the value is ignored. The property
                        // keeps its current value and the loop continues with the next one.
                        i.SetValue(this, otherProp.GetValue(obj));
                    }
                    catch { }
                }
            }
        }

        public virtual void CopyFrom(IPersistable obj)
        {
            // Default field set. Because this method is virtual, the static CopyFrom called
            // without fields uses the most derived override.
            CopyFrom(obj, new[] { "ID", "DocNo", "DocDate", "DocType", "DocKind", "DocStatus", "Comments" });
        }

        /// <summary>
        /// Looked up through CKernelMgr on every read, not stored on the proxy.
        /// </summary>
        public virtual string DocTypeTitle => CKernelMgr.Instance().GetDocTypeTitle(this);

        public virtual string DocTypeKindTitle => CKernelMgr.Instance().GetDocTypeKindTitle(this);

        public virtual string FullLogDescription => DocTypeKindTitle + " " + DocNo.ToString() + " " + DocDate;

        /// <summary>
        /// For example, title "X", DocNo 12 and kind Kind2 give "X 12 " plus the translated branch
        /// title. A DocNo of zero or less is left out, and TrimEnd removes the trailing space when
        /// the kind title is empty.
        /// </summary>
        public virtual string DocDescription => DocTypeTitle + (DocNo > 0 ? " " + DocNo.ToString() : "") + (" " + DocKindTitle).TrimEnd();

        /// <summary>
        /// " - " and the date are appended only when CalrenorOther.Empty reports DocDate as
        /// non-empty.
        /// </summary>
        public string DocDescriptionDate => DocDescription + (CalrenorOther.Empty(DocDate)?"":" - "+DocDate);

        public int GenNo { get; set; }

        public int GenLdRefNo { get; set; }

        public int DocNo { get; set; }

        public int RefDocNo { get; set; }

        public string DocDate { get; set; }

        public string ConfirmDate { get; set; }

        /// <summary>
        /// The left-to-right mark keeps the date and number in order inside right-to-left text. The
        /// number is padded to five characters, e.g. DocNo 42 gives "   42".
        /// </summary>
        public string DocDateNo => DocDate + "\u200E - " + DocNo.ToString().PadLeft(5, ' ');

        public EDocStatus DocStatus { get; set; }

        public EDocKind DocKind { get; set; }

        public string DocKindTitle
        {
            get
            {
                // Only Kind2 has a title. Every other kind yields an empty string, which
                // DocDescription and DocNoKind then trim away.
                if (DocKind == EDocKind.Kind2)
                    return "شعبه دو".Translate();
                else
                    return "";
            }
        }

        public string DocKindNum
        {
            get
            {
                return ((int)DocKind).ToString();
            }
        }

        public string DocNoKind
        {
            get
            {
                // Trim drops the trailing space when the kind title is empty, e.g. "15" rather
                // than "15 ".
                return (DocNo.ToString() + " " + DocKindTitle).Trim();
            }
        }
        public string DocType { get; set; }

        public string ClassName { get; set; }

        public string CreatorName { get; set; }

        public string EditorName { get; set; }

        public string ConfirmerName { get; set; }

        public string ObserverName { get; set; }

        /// <summary>
        /// When IsIdle is true this reads as the voided title whatever DocStatus holds; otherwise
        /// it is the enum's description. The setter discards the value, so assigning this property
        /// has no effect.
        /// </summary>
        public virtual string DocStatusTitle
        {
            get
            {
                if (IsIdle)
                    return "باطل شده".Translate();
                return CalrenorOther.GetEnumDescription<EDocStatus>(DocStatus);
            }
            set { }
        }

        public long SubSbCode { get; set; }
        public string SubSbName { get; set; }
        public string SubSbCodeName
        {
            get
            {
                // Without a SubSbName this prints "-" even when SubSbCode is set; otherwise the
                // code and name are joined by a space.
                if (!CalrenorOther.Empty(SubSbName))
                    return string.Format("{0} {1}", SubSbCode, SubSbName);
                return "-";
            }
        }

        public string Comments { get; set; }

        public bool IsSystemObj { get; set; }

        public int AttachmentCount { get; set; }

        /// <summary>
        /// Returns None whenever multi-currency is off, ignoring any stored value. With it on, an
        /// unset field (zero or below) resolves to the kernel's base currency.
        /// </summary>
        public ECurrency CurrentCurrency
        {
            get
            {
                if (!CKernelMgr.Instance().UseMultiCurrency)
                    return ECurrency.None;
                if (currentCurrency <= 0)
                    return CKernelMgr.Instance().BaseCurrencyType;
                return currentCurrency;
            }
            set
            {
                currentCurrency = value;
            }
        }

        public string CurrencyAgreementRate { get; set; }

        public string CurrentCurrencySymbol => CurrencyUtility.GetSymbolCurrency(CurrentCurrency);

        /// <summary>
        /// Computed on every read from the agreement rate text, the effective currency and DocDate.
        /// </summary>
        public double CurrentCurrencyRate => CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, DocDate);

        public virtual double DocAmount { get; set; }

    }
}
