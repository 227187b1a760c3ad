/*
 * Pairs a journal number with its journal date, which is kept as a string rather than a date type.
 */
namespace Solvorio.Book
{
    public class CCtrlSequenceItem
    {
        private int journalNo;
        private string journalDate;
        public int JournalNo { get => journalNo; set => journalNo = value; }
        public string JournalDate { get => journalDate; set => journalDate = value; }
    }
}
