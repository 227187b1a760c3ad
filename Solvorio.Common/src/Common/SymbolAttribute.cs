/*
 * Attaches a text symbol, and optionally an image, to an enum field. The object passed in is
 * stored as its ToString text, and null stays null.
 */
using System;
using System.Drawing;

namespace Solvorio.Common
{
    /// <summary>
    /// Marks that an Enum member is symbolized not simply by its text label but also by its icon or image.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SymbolAttribute : Attribute
    {
        public SymbolAttribute(object symbol)
        {
            SymbolText = symbol?.ToString();
        }

        /// <summary>
        /// Image is not a valid attribute argument type, so this can only be assigned at run time
        /// on an instance obtained through reflection.
        /// </summary>
        public Image SymbolIcon {get; set;}

        public String SymbolText { get; set; }
    }
}
