using System;
using System.ComponentModel;
using System.Linq;

namespace Mars.inPhoto.Core.Options
{
    /// <summary>
    /// Shows a property grid only the properties of one category of an object. Mono's
    /// PropertyGrid ignores BrowsableAttributes, so the filtering is done here.
    /// </summary>
    internal class SettingsCategoryView : CustomTypeDescriptor
    {
        private readonly string category;

        public SettingsCategoryView(object component, string category)
            : base(TypeDescriptor.GetProvider(component).GetTypeDescriptor(component))
        {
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
                .ToArray();
            return new PropertyDescriptorCollection(properties);
        }
    }
}
