/*
 * Holds a display title and the full type name of a related class, taken from a Type when
 * constructed.
 */
using System;

namespace Solvorio.Treasury
{
    public class CStaredSbjInfo
    {
        string assemblyName;
        public string Title { get; set; }
        public string RelatedClassFullName { get; set; }
        public string RelatedUIClassFullName { get; set; }
        /// <summary>
        /// Keeps only the type's FullName, so a null type throws here; RelatedUIClassFullName stays
        /// unset until assigned.
        /// </summary>
        public CStaredSbjInfo(string xTitle, Type xRelatedClass)
        {
            this.Title = xTitle;
            this.RelatedClassFullName = xRelatedClass.FullName;
        }
    }
}
