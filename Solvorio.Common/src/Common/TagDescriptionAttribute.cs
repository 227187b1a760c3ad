/*
 * Extends DescriptionAttribute with a second description, Description2, taken from the optional
 * constructor argument and null when omitted.
 */
using Solvorio.Resource;
using System.ComponentModel;
using System.Net.Mail;

namespace Solvorio.Common
{
    public class TagDescriptionAttribute : DescriptionAttribute
    {
        public TagDescriptionAttribute(string dsc, string dsc2 = null) : base(dsc)
        {
            Description2 = dsc2;
        }
        public string Description2
        {
            get; set;
        }
    }
}
