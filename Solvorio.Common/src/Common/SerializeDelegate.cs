// Stores a delegate as text (its delegate type, declaring type and method) and rebuilds it.
using System;
using System.Linq;
using System.Reflection;

namespace Solvorio.Common
{
    public static class SerializeDelegate
    {
        private const BindingFlags AllMethods = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>
        /// "delegate type|declaring type|method" for a static method or a lambda that captures
        /// nothing; null for null and for a delegate whose target holds state that text cannot
        /// keep.
        /// </summary>
        public static string Serialize(Delegate d)
        {
            if (d == null || d.Target != null && singleton(d.Method.DeclaringType) != d.Target)
                return null;
            return string.Join("|", d.GetType().AssemblyQualifiedName, d.Method.DeclaringType.AssemblyQualifiedName, d.Method.Name);
        }

        /// <summary>
        /// The delegate that Serialize wrote; null for empty text.
        /// </summary>
        public static Delegate Derialize(string text)
        {
            if (text.Empty())
                return null;
            var parts = text.Split('|');
            var delegateType = Type.GetType(parts[0], true);
            var declaringType = Type.GetType(parts[1], true);
            var method = declaringType.GetMethod(parts[2], AllMethods);
            return method.IsStatic
                ? Delegate.CreateDelegate(delegateType, method)
                : Delegate.CreateDelegate(delegateType, singleton(declaringType), method);
        }

        /// <summary>
        /// The shared instance that the compiler keeps for lambdas capturing nothing: a static
        /// field of the type's own type.
        /// </summary>
        private static object singleton(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == type)?.GetValue(null);
        }
    }
}
