/*
 * Holds a start and end date as strings. IsBetween is true only when both ends of this range fall
 * within the given bounds, that is, when the whole range lies inside them, judged by
 * CalrenorDateTime.Between.
 */
namespace Solvorio.Common
{
    public class DateRange
    {
        private string startDate;
        private string endDate;
        

        public DateRange(string xStartDate, string xEndDate)
        {
            startDate = xStartDate;
            endDate = xEndDate;
        }

        public string StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        public bool IsBetween(string xStartDate, string xEndDate)
        {
            return CalrenorDateTime.Between(this.StartDate, xStartDate, xEndDate) && CalrenorDateTime.Between(this.EndDate, xStartDate, xEndDate);
        }
    }
}
