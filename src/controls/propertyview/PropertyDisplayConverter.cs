/*
 * Renames properties for a PropertyGrid: a property marked with PropertyDisplayNameAttribute keeps
 * its behaviour but shows the attribute's text. GetProperties wraps each descriptor in a
 * DisplayNameDescriptor. That wrapper answers DisplayName from the attribute and passes every
 * other call to the wrapped descriptor.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace ixmeren.controls.propertyview
{
    /// <summary>
    /// プロパティの表示名
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyDisplayNameAttribute : Attribute
    {
        public string DisplayName { get; private set; }

        public PropertyDisplayNameAttribute(string name)
        {
            DisplayName = name;
        }
    }

    /// <summary>
    /// Gives an object's properties to a PropertyGrid under their PropertyDisplayName names.
    /// </summary>
    public class PropertyDisplayConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid ask GetProperties for the object's property list
            // instead of using its defaults.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Passing true ignores custom type description on the value, so its plain properties
            // are read, filtered by the grid's attributes.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value, attributes, true);
            return new PropertyDescriptorCollection(
                properties.Cast<PropertyDescriptor>().Select(p => (PropertyDescriptor)new DisplayNameDescriptor(p)).ToArray());
        }

        /// <summary>
        /// The same property under the name its attribute gives, or its own name without one.
        /// </summary>
        private class DisplayNameDescriptor : PropertyDescriptor
        {
            private PropertyDescriptor _inner;

            /// <summary>
            /// base(inner) copies the wrapped descriptor's name and attributes, so this one looks
            /// up the same attribute set.
            /// </summary>
            internal DisplayNameDescriptor(PropertyDescriptor inner) : base(inner)
            {
                _inner = inner;
            }

            public override string DisplayName
            {
                get
                {
                    // The attribute is looked up by type on each read. A property without it
                    // yields null here and keeps the name the wrapped descriptor shows.
                    PropertyDisplayNameAttribute name = (PropertyDisplayNameAttribute)_inner.Attributes[typeof(PropertyDisplayNameAttribute)];
                    return (name == null) ? _inner.DisplayName : name.DisplayName;
                }
            }

            public override Type ComponentType { get { return _inner.ComponentType; } }
            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }
            public override Type PropertyType { get { return _inner.PropertyType; } }
            /// <summary>
            /// Every value access goes to the wrapped descriptor, so reading, resetting and editing
            /// in the grid act on the real property.
            /// </summary>
            public override bool CanResetValue(object component) { return _inner.CanResetValue(component); }
            public override object GetValue(object component) { return _inner.GetValue(component); }
            public override void ResetValue(object component) { _inner.ResetValue(component); }
            public override void SetValue(object component, object value) { _inner.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return _inner.ShouldSerializeValue(component); }
        }
    }
}
