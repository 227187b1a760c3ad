using System;

namespace Solvorio.Human
{
    // The mapping attributes that the loan and wage-disk classes carry. HBFactory maps every class by its convention, so
    // these only name what a property is; they change nothing in the mapping.
    public enum CollectionLazy { False, True, Extra }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class TransientAttribute : Attribute { }

    public class StringAttribute : Attribute { public int MaxLength { get; set; } }
    public class BooleanAttribute : Attribute { }
    public class CharAttribute : Attribute { }
    public class DoubleAttribute : Attribute { }
    public class Int32Attribute : Attribute { }
    public class LongAttribute : Attribute { }

    public class ManyToOneAttribute : Attribute { public string Lazy { get; set; } }

    public class SetAttribute : Attribute
    {
        public CollectionLazy Lazy { get; set; }
        public string Cascade { get; set; }
        public bool Inverse { get; set; }
    }

    public class KeyAttribute : Attribute { public string Column { get; set; } }
    public class OneToManyAttribute : Attribute { public Type ClassType { get; set; } }

    public class ManyToManyAttribute : Attribute
    {
        public Type ClassType { get; set; }
        public string Column { get; set; }
    }

    public class JoinTableAttribute : Attribute
    {
        public JoinTableAttribute(string xName) { Name = xName; }
        public string Name { get; }
        public string Key { get; set; }
    }
}
