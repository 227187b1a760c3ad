// A row of the waybill's closing form is no stored
// record, so the IPersistable members its other piece does not hold are those of a record's stand-in (PersistableProxy).
using Solvorio.Common;

namespace Solvorio.Distrib
{
    public partial class CCloseBijakItem : PersistableProxy
    {
    }
}
