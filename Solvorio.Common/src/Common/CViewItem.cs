/*
 * Holds the settings of one view column: its column type, header text, width in whatever unit the
 * caller uses, and the data property it shows. It has no behaviour of its own.
 */
namespace Solvorio.Common
{
    public class CViewItem
    {
        private  EColunType columnType;
        private  string hederText;
        private  int width;
        private string dataPropertyName;
     
        public EColunType ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }
        public string HederText
        {
            get { return hederText; }
            set { hederText = value; }
        }
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        public string DataPropertyName
        {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
        }
   }
}
