/*
 * An import column that adds a parse delegate, a resolve column and a default-sort flag.
 */
using Solvorio.Common;
using System;


namespace Solvorio.Market
{

    public class ImportColumn : AbstractImportColumn
    {
        public Func<object, Object> Parse;

        public ResolveColumn ResolveColumn;

        public Boolean DefaultSorted { get; set; }
    }
}
