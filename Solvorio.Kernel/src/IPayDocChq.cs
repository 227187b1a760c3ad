/*
 * Describes an entry with an ID, DocNo, ChqDeck, receiver and delivered flag, where ChqNo and
 * PreChqDocNo are read-only.
 */
namespace Solvorio.Kernel
{
	public interface IPayDocChq
    {
		int ID { get; set; }
        string DocNo { get; set; }
		string PreChqDocNo { get; }
        string ChqNo { get; }
        CChqDeck ChqDeck { get; set; }
        string Reciever { get; set; }
        bool WasDelivered { get; set; }
	}
}
