/*
 * A property attribute with two flags: Loggable, which is true unless set otherwise, and Deep,
 * which is false by default; it carries these values and has no behaviour of its own.
 */
using Solvorio.Common;
using Newtonsoft.Json;
using System;

namespace Solvorio.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class LoggableAttribute : System.Attribute
    {
        public bool Loggable { get; set; } = true;

        public LoggableAttribute() { }
        public LoggableAttribute(bool loggable = true, bool deep = false) : this()
        {
            Loggable = loggable; Deep = deep;
        }
        public bool Deep { get; set; }
    }
}
