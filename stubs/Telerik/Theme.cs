// Stand-in for Telerik UI for WPF, which no registry serves: a theme is only its name, which is
// what user settings store; applying it changes nothing on screen.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Controls
{
    [TypeConverter(typeof(ThemeConverter))]
    public class Theme
    {
        public Theme()
        {
        }

        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ThemeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return value is string name ? (string.IsNullOrEmpty(name) ? null : new Theme(name)) : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return destinationType == typeof(string) ? (value as Theme)?.Name ?? "" : base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}
