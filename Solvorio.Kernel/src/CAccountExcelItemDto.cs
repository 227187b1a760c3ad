/*
 * Row objects for spreadsheet data about accounts. Each class pairs column-number constants with
 * properties that hold the cell values of one row, plus the index of that row. SubSbExcelItemDto
 * carries contact and identity fields. AccountExcelItemDto carries group, nature and flag fields.
 */
using Solvorio.Report;
using Solvorio.Tree;
using NHibernate.Hql.Ast.ANTLR.Tree;

namespace Solvorio.Kernel
{
    public class SubSbExcelItemDto
    {
        
        /// <summary>
        /// Column positions start at 1 and run without gaps to 19, and each constant matches the
        /// property with the same suffix.
        /// </summary>
        public const  int ColumnRootCodeStr = 1;
        public const  int ColumnRootName = 2;
        public const  int ColumnSubNodeCodeStr = 3;
        public const  int ColumnSubNodeName = 4;
        public const  int ColumnCode = 5;
        public const  int ColumnName = 6;
        public const int ColumnLName = 7;
        public const int ColumnComments = 8;
        public const int ColumnBDCNO = 9;
        public const int ColumnIBNO = 10;
        public const int ColumnSSN = 11;
        public const int ColumnEcoCode = 12;
        public const int ColumnCity = 13;
        public const int ColumnPostalCode = 14;
        public const int ColumnAddress = 15;
        public const int ColumnTel = 16;
        public const int ColumnFax = 17;
        public const int ColumnMobile = 18;
        public const int ColumnEmail = 19;
        /// <summary>
        /// Row position in the sheet; it is an int here but a long in AccountExcelItemDto.
        /// </summary>
        public int RowIndex { get; set; }
        public string RootCodeStr { get; set; }
        public string RootName { get; set; }
        public string SubNodeCodeStr { get; set; }
        public string SubNodeName { get; set; }
        public string Code { get; set; }
        
        public string Name { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// FName is a read-only alias of Name, with no column of its own.
        /// </summary>
        public string FName => Name;
        
        public string LName { get; set; }
        public string BDCNO { get; set; }

        public string IBNO { get; set; }

        public string SSN { get; set; }
        public string EcoCode { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        
        public SubSbExcelItemDto()
        {
        }
    }
    public class AccountExcelItemDto
    {
        /// <summary>
        /// Column positions 1 to 11 for account rows; GroupCode is the only cell held as a number,
        /// while all other cells are strings.
        /// </summary>
        public const  int ColumnGroupCode = 1;
        public const  int ColumnRootNodeName = 2;
        public const  int ColumnSubNodeCode = 3;
        public const  int ColumnSubNodeName = 4;
        public const  int ColumnCode = 5;
        public const  int ColumnName = 6;
        public const  int ColumnComments = 7;
        /// <summary>
        /// Nature and the three Has flags are held as raw text, not as enum or bool values.
        /// </summary>
        public const  int ColumnNature = 8;
        public const  int ColumnHasSubsb = 9;
        public const  int ColumnHasCenter = 10;
        public const  int ColumnHasProject = 11;
        public long RowIndex { get; set; }
        public long GroupCode { get; set; }
        public string RootNodeName { get; set; }
        public string SubNodeCode { get; set; }
        public string SubNodeName { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Comments { get; set; }
        public string Nature { get; set; }
        public string HasSubsb { get; set; }
        public string HasCenter { get; set; }
        public string HasProject { get; set; }
        public AccountExcelItemDto()
        {

        }
    }
}
