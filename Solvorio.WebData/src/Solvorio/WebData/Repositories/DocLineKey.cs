// One document line's duplicate key (its good
// and batch), row number and good name.
namespace Solvorio.WebData.Repositories;

public class DocLineKey<TKey, TRowNo, TName>
{
    public DocLineKey(TKey xKey, TRowNo xRowNo, TName xGoodName)
    {
        Key = xKey;
        RowNo = xRowNo;
        GoodName = xGoodName;
    }

    public TKey Key { get; }
    public TRowNo RowNo { get; }
    public TName GoodName { get; }
}
