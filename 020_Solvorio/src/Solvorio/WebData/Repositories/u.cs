// Missing class written from its caller (InventoryRepository.SaveInvDoc): one document line's duplicate key (its good
// and batch), row number and good name.
namespace Solvorio.WebData.Repositories;

public class u<TKey, TRowNo, TName>
{
    public u(TKey xIDID, TRowNo xRowNo, TName xGoodName)
    {
        IDID = xIDID;
        RowNo = xRowNo;
        GoodName = xGoodName;
    }

    public TKey IDID { get; }
    public TRowNo RowNo { get; }
    public TName GoodName { get; }
}
