/*
 * Holds one report value: a name, an expression, an optional primary expression and the .NET type
 * of its data. It is a plain property bag with no logic, and every member stays null until it is
 * set.
 */
using System;

namespace Solvorio.Common
{
    public class CReportValueItem
    {
        string name;
        string primaryExpression = null;
        string expression;
        Type dataType;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PrimaryExpression
        {
            get { return primaryExpression; }
            set { primaryExpression = value; }
        }
        public string Expression
        {
            get { return expression; }
            set { expression = value; }
        }
        public Type DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
    }
}
