using System;
using System.ComponentModel;
using System.Linq;

namespace Mars.inPhoto.Core.Options
{
    /// <summary>
    /// Shows a property grid only the properties of one category of an object. Mono's
    /// PropertyGrid ignores BrowsableAttributes, so the filtering is done here. Mono's grid also
    /// puts the owner of a property in place of the object it shows, and a refresh (as when a
    /// dialog disables the window) would then list all of the owner's properties, so the view owns
    /// its properties and they pass each call on to the object.
    /// </summary>
    internal class SettingsCategoryView : CustomTypeDescriptor
    {
        private readonly object component;
        private readonly string category;

        public SettingsCategoryView(object component, string category)
            : base(TypeDescriptor.GetProvider(component).GetTypeDescriptor(component))
        {
            this.component = component;
            this.category = category;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] properties = base.GetProperties(attributes)
                .Cast<PropertyDescriptor>()
                .Where(p => p.Category == category)
                .Select(p => new ComponentProperty(p, component))
                .ToArray();
            return new PropertyDescriptorCollection(properties);
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// A property of the object, read and written on it whatever owner the grid passes.
        /// </summary>
        private class ComponentProperty : PropertyDescriptor
        {
            private readonly PropertyDescriptor property;
            private readonly object component;

            public ComponentProperty(PropertyDescriptor property, object component)
                : base(property)
            {
                this.property = property;
                this.component = component;
            }

            public override Type ComponentType
            {
                get { return typeof(SettingsCategoryView); }
            }

            public override bool IsReadOnly
            {
                get { return property.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return property.PropertyType; }
            }

            public override bool CanResetValue(object owner)
            {
                return property.CanResetValue(component);
            }

            public override object GetValue(object owner)
            {
                return property.GetValue(component);
            }

            public override void ResetValue(object owner)
            {
                property.ResetValue(component);
            }

            public override void SetValue(object owner, object value)
            {
                property.SetValue(component, value);
            }

            public override bool ShouldSerializeValue(object owner)
            {
                return property.ShouldSerializeValue(component);
            }
        }
    }
}
