/*
 * Shows a changing list of named properties in a PropertyGrid without storing any values. Each
 * time the grid asks PropertyBag for its properties, it builds one PropertySpecDescriptor per
 * PropertySpec. A read of a descriptor raises the bag's GetValue event and a write raises
 * SetValue, so the handlers hold the data. Specs added to Properties appear the next time the grid
 * asks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZonesAuthor.scenariobuilder
{
    /// <summary>
    /// One property a PropertyBag shows: its name, value type, category and description.
    /// </summary>
    public class PropertySpec
    {
        public string Name;
        public Type Type;
        public string Category;
        public string Description;

        public PropertySpec(string name, Type type, string category, string description)
        {
            Name = name;
            Type = type;
            Category = category;
            Description = description;
        }
    }

    public class PropertySpecCollection : List<PropertySpec>
    {
    }

    /// <summary>
    /// A GetValue handler answers by setting Value, and a SetValue handler reads the new value from
    /// it.
    /// </summary>
    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpec Property;
        public object Value;

        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            Property = property;
            Value = value;
        }
    }

    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

    /// <summary>
    /// An object a PropertyGrid shows with one property per spec in Properties. The bag keeps no
    /// values: the grid's reads raise GetValue, its writes SetValue.
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        /// <summary>
        /// Compared by name with the specs in GetDefaultProperty; null, or a name no spec has,
        /// gives no default.
        /// </summary>
        public string DefaultProperty;
        private PropertySpecCollection properties = new PropertySpecCollection();

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        public PropertySpecCollection Properties
        {
            get { return properties; }
        }

        private class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyBag bag;
            private PropertySpec spec;

            /// <summary>
            /// The spec's Category and Description become attributes, which the grid uses for
            /// grouping and help text.
            /// </summary>
            public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag)
                : base(spec.Name, new Attribute[] { new CategoryAttribute(spec.Category), new DescriptionAttribute(spec.Description) })
            {
                this.bag = bag;
                this.spec = spec;
            }

            /// <summary>
            /// The component argument of the methods below is ignored, and every call goes to the
            /// bag this descriptor was made for.
            /// </summary>
            public override Type ComponentType { get { return bag.GetType(); } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return spec.Type; } }
            /// <summary>
            /// No default is kept, so reset is refused and no value is marked for serialization.
            /// </summary>
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                // Value starts null, so with no handler, or one that leaves it unset, the grid
                // reads null.
                PropertySpecEventArgs e = new PropertySpecEventArgs(spec, null);
                if (bag.GetValue != null)
                    bag.GetValue(bag, e);
                return e.Value;
            }

            public override void SetValue(object component, object value)
            {
                // With no SetValue handler the written value is dropped.
                if (bag.SetValue != null)
                    bag.SetValue(bag, new PropertySpecEventArgs(spec, value));
            }
        }

        /// <summary>
        /// The attribute filter is ignored: every spec comes back, in list order, as a new
        /// descriptor on each call.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (PropertySpec spec in properties)
                props.Add(new PropertySpecDescriptor(spec, this));
            return new PropertyDescriptorCollection(props.ToArray());
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// The first spec whose Name equals DefaultProperty, or null when none does.
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            foreach (PropertySpec spec in properties)
            {
                if (spec.Name == DefaultProperty)
                    return new PropertySpecDescriptor(spec, this);
            }
            return null;
        }

        /// <summary>
        /// These members take the default TypeDescriptor answers for this object; passing true
        /// stops them calling back into this custom descriptor.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// Every property belongs to the bag itself, so the bag is what the descriptors receive.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
