using System;

namespace Solvorio.Asset
{
    /// <summary>
    /// Marks a property that is worked out from others and has no column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StorageIgnoreAttribute : Attribute
    {
    }
}
