// Two barcodes (batches)
// of one good merged into the second.
using System.Linq;
using NHibernate.Type;
using Solvorio.Common;

namespace Solvorio.Good
{
    public partial class CGoodMgr
    {
        /// <summary>
        /// Every stored reference to the source barcode (document lines, price rows, ...) is pointed at the destination,
        /// then the source is deleted.
        /// </summary>
        public static void MergeGoodBarcodes(int xSourceBarcodeID, int xDestBarcodeID)
        {
            CalrenorOther.RunWithDBSession(dbs =>
            {
                var source = dbs.Session.Get<CBatch>(xSourceBarcodeID);
                var dest = dbs.Session.Get<CBatch>(xDestBarcodeID);
                foreach (var meta in dbs.Session.SessionFactory.GetAllClassMetadata().Values)
                    foreach (var prop in meta.PropertyNames.Where((p, i) => meta.PropertyTypes[i] is ManyToOneType t && typeof(CBatch).IsAssignableFrom(t.ReturnedClass)))
                        dbs.Session.CreateQuery($"update {meta.EntityName} set {prop} = :dest where {prop} = :source")
                            .SetEntity("dest", dest).SetEntity("source", source).ExecuteUpdate();
                dbs.Session.Delete(source);
            }, true);
        }
    }
}
