// Stand-in for Xamarin.Forms (TypeConverter, TypeConverterAttribute and the value converters of the core types, used by
// the XAML loader and by the app's code): written from the app's callers; no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType) => sourceType == typeof(string);

        [Obsolete]
        public virtual object ConvertFrom(object o) => ConvertFromInvariantString(o?.ToString());

        [Obsolete]
        public virtual object ConvertFrom(CultureInfo culture, object o) => ConvertFromInvariantString(o?.ToString());

        /// <summary>
        /// The base here throws NotSupportedException. The Xamarin.Forms base instead passes the
        /// string to the obsolete ConvertFrom, which returns null unless a converter overrides it.
        /// </summary>
        public virtual object ConvertFromInvariantString(string value) => throw new NotSupportedException();

        internal static string[] Parts(string value) => value.Split(',').Select(p => p.Trim()).ToArray();

        internal static double D(string s) => double.Parse(s, NumberStyles.Number, CultureInfo.InvariantCulture);

        internal static Exception Fail(string value, Type type) => new InvalidOperationException($"Cannot convert \"{value}\" into {type}");
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TypeConverterAttribute : Attribute
    {
        public TypeConverterAttribute(Type type) : this(type.AssemblyQualifiedName)
        {
        }

        public TypeConverterAttribute(string typeName)
        {
            ConverterTypeName = typeName;
        }

        public string ConverterTypeName { get; }
    }

    public sealed class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            value = value?.Trim();
            if (string.IsNullOrEmpty(value))
            {
                throw Fail(value, typeof(Color));
            }
            if (value.StartsWith("#"))
            {
                return Color.FromHex(value);
            }
            var field = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(Color) && string.Equals(f.Name, value.Replace("Color.", ""), StringComparison.OrdinalIgnoreCase));
            if (field == null)
            {
                throw Fail(value, typeof(Color));
            }
            return field.GetValue(null);
        }
    }

    public sealed class ThicknessTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            // A null value, or a part that is not a number, throws FormatException from
            // double.Parse here. Xamarin.Forms throws InvalidOperationException for these inputs
            // instead.
            var p = Parts(value ?? "");
            switch (p.Length)
            {
                case 1: return new Thickness(D(p[0]));
                case 2: return new Thickness(D(p[0]), D(p[1]));
                case 4: return new Thickness(D(p[0]), D(p[1]), D(p[2]), D(p[3]));
                default: throw Fail(value, typeof(Thickness));
            }
        }
    }

    public sealed class GridLengthTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            value = value?.Trim() ?? "";
            if (value.Equals("auto", StringComparison.OrdinalIgnoreCase))
            {
                return GridLength.Auto;
            }
            if (value == "*")
            {
                return GridLength.Star;
            }
            if (value.EndsWith("*"))
            {
                return new GridLength(D(value.TrimEnd('*')), GridUnitType.Star);
            }
            return new GridLength(D(value));
        }
    }

    public sealed class FontSizeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            value = value?.Trim();
            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var size))
            {
                return size;
            }
            if (Enum.TryParse(value?.Replace("NamedSize.", ""), true, out NamedSize named))
            {
                return Device.GetNamedSize(named, typeof(Label));
            }
            throw Fail(value, typeof(double));
        }
    }

    public sealed class TextAlignmentConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            switch (value?.Trim().Replace("TextAlignment.", "").ToLowerInvariant())
            {
                case "start":
                case "left":
                    return TextAlignment.Start;
                case "center":
                case "middle":
                    return TextAlignment.Center;
                case "end":
                case "right":
                    return TextAlignment.End;
                default:
                    throw Fail(value, typeof(TextAlignment));
            }
        }
    }
}
