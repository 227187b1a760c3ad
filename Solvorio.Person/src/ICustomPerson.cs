/*
 * Describes a person record that carries the shared person, tree, persistence, attachment,
 * NHibernate lifecycle, currency and logging contracts, plus fixed numbered slots for string, bool
 * and decimal values.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Classic;

namespace Solvorio.Person
{
    [TagDescription("شخص", "اشخاص")]
    public interface ICustomPerson : IPerson, Solvorio.Tree.ITreeBiz,
        IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        /// <summary>
        /// Six string slots numbered from zero, each read and written through its own property.
        /// </summary>
        string Vals0 { get; set; }
        string Vals1 { get; set; }
        string Vals2 { get; set; }
        string Vals3 { get; set; }
        string Vals4 { get; set; }
        string Vals5 { get; set; }
        bool Valb0 { get; set; }
        bool Valb1 { get; set; }
        bool Valb2 { get; set; }
        bool Valb3 { get; set; }
        bool Valb4 { get; set; }
        bool Valb5 { get; set; }
        bool Valb6 { get; set; }
        /// <summary>
        /// Read-only: implementers supply the value, and no setter is declared.
        /// </summary>
        bool NotValb0 { get; }
        decimal Vald0 { get; set; }
        decimal Vald1 { get; set; }
        decimal Vald2 { get; set; }
        decimal Vald3 { get; set; }
        decimal Vald4 { get; set; }
        decimal Vald5 { get; set; }
    }
}
