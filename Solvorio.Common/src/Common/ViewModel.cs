/*
 * Presents the entries of a string-keyed dictionary as ordinary properties to code that inspects
 * objects through TypeDescriptor. ViewModelPropertyDescriptor exposes one entry by name and reads
 * and writes it through the component's indexer. ViewModelTypeDescriptionProvider hands back the
 * instance itself as its type descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;

namespace Solvorio.Common
{
    /*------------------------------------------------------------------------*/
    internal class ViewModelPropertyDescriptor : PropertyDescriptor
    {
        private readonly IDictionary<string, object> m_Instance;
        private readonly string m_Name;
        private readonly Type m_Type;

        public ViewModelPropertyDescriptor(IDictionary<string, object> instance, string name, Type type)
            : base(name, null)
        {
            m_Instance = instance;
            m_Name = name;
            m_Type = type;
        }

        public override Type ComponentType
        {
            get { throw new NotSupportedException(); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            // The declared type wins; otherwise the runtime type of the stored value is used, and
            // object when that value is null.
            get { return m_Type ?? m_Instance[m_Name]?.GetType() ?? typeof(object); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            // Reads through the component passed in rather than m_Instance, so the component must
            // be a ViewModel or the cast throws InvalidCastException.
            return ((ViewModel)component)[m_Name];
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
            ((ViewModel)component)[m_Name] = value;
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }

    /*------------------------------------------------------------------------*/
    public class ViewModelTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Built on ExpandoObject's provider, so requests without an instance get its default
        /// description.
        /// </summary>
        private static readonly TypeDescriptionProvider m_Default = TypeDescriptor.GetProvider(typeof(ExpandoObject));

        public ViewModelTypeDescriptionProvider()
           : base(m_Default)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            var result = base.GetTypeDescriptor(objectType, instance);
            // With an instance, the instance itself is returned as its own descriptor, so it must
            // implement ICustomTypeDescriptor; the base result is used only when instance is null.
            if (instance != null)
                return ((ICustomTypeDescriptor)(instance));
            return result;
        }
    }
}
