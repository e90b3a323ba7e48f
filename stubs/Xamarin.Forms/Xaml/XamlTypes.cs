// Stand-in for Xamarin.Forms.Xaml's type resolution and type converters (strings of XAML attributes into property
// values): written from the app's XAML (xmlns, element names, and the literal values each property type receives).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    static class XamlTypes
    {
        public const string FormsUri = "http://xamarin.com/schemas/2014/forms";
        const BindingFlags StaticMembers = BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly;
        static readonly object sync = new object();
        static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
        static readonly HashSet<string> loaded = new HashSet<string>();
        static readonly Dictionary<string, Type> xTypes = new Dictionary<string, Type>
        {
            ["Boolean"] = typeof(bool), ["Byte"] = typeof(byte), ["Char"] = typeof(char), ["Decimal"] = typeof(decimal),
            ["Double"] = typeof(double), ["Int16"] = typeof(short), ["Int32"] = typeof(int), ["Int64"] = typeof(long),
            ["Object"] = typeof(object), ["Single"] = typeof(float), ["String"] = typeof(string), ["TimeSpan"] = typeof(TimeSpan),
            ["Uri"] = typeof(Uri), ["Null"] = typeof(NullExtension), ["Reference"] = typeof(ReferenceExtension)
        };

        public static bool IsX(XNamespace ns) => ns == "http://schemas.microsoft.com/winfx/2009/xaml" || ns == "http://schemas.microsoft.com/winfx/2006/xaml";

        // Loads the app assembly's references (recursively) so that clr-namespace types can be found among loaded assemblies.
        public static void LoadReferences(Assembly assembly)
        {
            lock (sync)
            {
                if (!loaded.Add(assembly.FullName))
                {
                    return;
                }
            }
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name == "netstandard" || name.Name == "mscorlib")
                {
                    continue;
                }
                try
                {
                    LoadReferences(Assembly.Load(name));
                }
                catch (System.IO.FileNotFoundException)
                {
                }
            }
        }

        // xmlns: the forms namespace (Xamarin.Forms and Xamarin.Forms.Xaml), x: primitives, or clr-namespace:NS[;assembly=..]
        // where the assembly part is ignored: the type is looked up by full name in every loaded assembly.
        public static Type Find(string xmlns, string name)
        {
            if (IsX(xmlns))
            {
                return xTypes.TryGetValue(name, out var xType) ? xType : null;
            }
            var namespaces = xmlns == FormsUri ? new[] { "Xamarin.Forms", "Xamarin.Forms.Xaml" }
                : xmlns != null && xmlns.StartsWith("clr-namespace:") ? new[] { xmlns.Substring(14).Split(';')[0].Trim() } : new string[0];
            return namespaces.Select(ns => FindByFullName(ns + "." + name)).FirstOrDefault(t => t != null);
        }

        static Type FindByFullName(string fullName)
        {
            lock (sync)
            {
                if (!cache.TryGetValue(fullName, out var type))
                {
                    type = typeof(View).Assembly.GetType(fullName)
                        ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
                    cache[fullName] = type;
                }
                return type;
            }
        }

        // "prefix:Name" (or "Name" in the default xmlns), with optional type arguments ("x:Boolean", "Thickness").
        public static Type Resolve(string qualifiedName, Func<string, string> lookupNamespace, string typeArguments = null)
        {
            var colon = qualifiedName.IndexOf(':');
            var xmlns = lookupNamespace(colon < 0 ? "" : qualifiedName.Substring(0, colon).Trim());
            return Find(xmlns, qualifiedName.Substring(colon + 1).Trim(), typeArguments, lookupNamespace);
        }

        public static Type Find(string xmlns, string name, string typeArguments, Func<string, string> lookupNamespace)
        {
            if (string.IsNullOrWhiteSpace(typeArguments))
            {
                return Find(xmlns, name);
            }
            var args = typeArguments.Split(',').Select(a => Resolve(a, lookupNamespace)).ToArray();
            return args.Contains(null) ? null : Find(xmlns, name + "`" + args.Length)?.MakeGenericType(args);
        }

        public static Func<string, string> Namespaces(XElement context)
        {
            return prefix => (prefix == "" ? context.GetDefaultNamespace() : context.GetNamespaceOfPrefix(prefix))?.NamespaceName;
        }

        public static Type Resolve(string qualifiedName, XElement context)
        {
            return Resolve(qualifiedName, Namespaces(context)) ?? throw new XamlParseException($"Type {qualifiedName} not found");
        }

        public static BindableProperty FindBindableProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var field = t.GetField(name + "Property", StaticMembers);
                if (field != null && typeof(BindableProperty).IsAssignableFrom(field.FieldType))
                {
                    return (BindableProperty)field.GetValue(null);
                }
            }
            return null;
        }

        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null)
                {
                    return property;
                }
            }
            return null;
        }

        public static string ContentPropertyName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var attribute = t.GetCustomAttributes(typeof(ContentPropertyAttribute), false).FirstOrDefault();
                if (attribute != null)
                {
                    return ((ContentPropertyAttribute)attribute).Name;
                }
            }
            return null;
        }
    }

    static class XamlConverter
    {
        static readonly object None = new object();

        // Converts a XAML value (a string, or what a markup extension or element gave) to the type of the target.
        // context: the element whose xmlns prefixes apply; elementType: the type whose properties a bare property name or
        // a named font size refers to (the object itself, or the TargetType of a Style/Trigger).
        public static object Convert(object value, Type type, MemberInfo member, XElement context, Type elementType)
        {
            if (type == null || type == typeof(object))
            {
                return value;
            }
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is string text)
            {
                return FromString(text, type, member, context, elementType);
            }
            var implicitOperator = Implicit(value.GetType(), type);
            if (implicitOperator != null)
            {
                return Convert(implicitOperator.Invoke(null, new[] { value }), type, member, context, elementType);
            }
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
            {
                return underlying.IsEnum ? Enum.ToObject(underlying, value) : System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            }
            return value;
        }

        // An op_Implicit from the value's type (e.g. OnPlatform<T> to T), preferring one that returns the target type.
        static MethodInfo Implicit(Type from, Type to)
        {
            var operators = new List<MethodInfo>();
            for (var t = from; t != null; t = t.BaseType)
            {
                operators.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .Where(m => m.Name == "op_Implicit" && m.GetParameters()[0].ParameterType.IsAssignableFrom(from)));
            }
            operators.AddRange(to.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.Name == "op_Implicit" && m.GetParameters()[0].ParameterType.IsAssignableFrom(from)));
            return operators.FirstOrDefault(m => to.IsAssignableFrom(m.ReturnType)) ?? operators.FirstOrDefault(m => m.ReturnType != from);
        }

        static object FromString(string text, Type type, MemberInfo member, XElement context, Type elementType)
        {
            var converted = member != null ? ByConverterAttribute(member, text) : None;
            if (converted != None)
            {
                return converted;
            }
            if (type == typeof(string))
            {
                return text;
            }
            var t = Nullable.GetUnderlyingType(type) ?? type;
            var s = text.Trim();
            if (t.IsEnum)
            {
                return Enum.Parse(t, s.Replace('|', ','), true);
            }
            // Any double property accepts a NamedSize name such as "Large" here; in Xamarin.Forms
            // only properties that carry FontSizeConverter do.
            if (t == typeof(double) && !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                && Enum.TryParse<NamedSize>(s, true, out var namedSize))
            {
                return Device.GetNamedSize(namedSize, elementType ?? typeof(Label));
            }
            if (t.IsPrimitive || t == typeof(decimal) || t == typeof(DateTime))
            {
                return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(TimeSpan))
            {
                return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Type))
            {
                return XamlTypes.Resolve(s, context);
            }
            if (t == typeof(Uri))
            {
                return new Uri(s, UriKind.RelativeOrAbsolute);
            }
            if (t == typeof(BindableProperty))
            {
                var dot = s.LastIndexOf('.');
                var owner = dot < 0 ? elementType : XamlTypes.Resolve(s.Substring(0, dot), context);
                return XamlTypes.FindBindableProperty(owner, s.Substring(dot + 1))
                    ?? throw new XamlParseException($"No bindable property {s} on {owner?.Name}");
            }
            if (t == typeof(Color) && s.StartsWith("#"))
            {
                return Color.FromHex(s);
            }
            if (t == typeof(Thickness))
            {
                var n = Numbers(s);
                // Three numbers fail here with IndexOutOfRangeException; Xamarin.Forms'
                // ThicknessTypeConverter throws InvalidOperationException for a count it does not
                // accept.
                return n.Length == 1 ? new Thickness(n[0]) : n.Length == 2 ? new Thickness(n[0], n[1]) : new Thickness(n[0], n[1], n[2], n[3]);
            }
            if (t == typeof(Rectangle))
            {
                var n = Numbers(s);
                return new Rectangle(n[0], n[1], n[2], n[3]);
            }
            if (t == typeof(GridLength) && (s.EndsWith("*") || char.IsDigit(s[0])))
            {
                return s.EndsWith("*")
                    ? new GridLength(s == "*" ? 1 : Numbers(s.TrimEnd('*'))[0], GridUnitType.Star)
                    : new GridLength(Numbers(s)[0], GridUnitType.Absolute);
            }
            if (t.IsAssignableFrom(typeof(List<string>)))
            {
                return s.Split(',').Select(p => p.Trim()).ToList();
            }
            var named = (object)t.GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)
                ?? t.GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (named is FieldInfo field && t.IsAssignableFrom(field.FieldType))
            {
                return field.GetValue(null);
            }
            if (named is PropertyInfo property && t.IsAssignableFrom(property.PropertyType))
            {
                return property.GetValue(null);
            }
            var fromString = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit"
                && t.IsAssignableFrom(m.ReturnType) && m.GetParameters()[0].ParameterType == typeof(string));
            if (fromString != null)
            {
                return fromString.Invoke(null, new object[] { s });
            }
            if (typeof(ImageSource).IsAssignableFrom(t))
            {
                // The text always becomes a file source here, even an http URL; Xamarin.Forms'
                // ImageSourceConverter makes a UriImageSource for an absolute URI whose scheme is
                // not file.
                return t == typeof(FileImageSource) ? new FileImageSource { File = s } : ImageSource.FromFile(s);
            }
            converted = ByConverterAttribute(t, s);
            return converted != None ? converted : throw new XamlParseException($"Cannot convert \"{s}\" into {t.FullName}");
        }

        static double[] Numbers(string s)
        {
            return s.Split(',').Select(p => double.Parse(p.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();
        }

        // [TypeConverter(typeof(X))] (Xamarin.Forms' or System.ComponentModel's) on the property or the type.
        static object ByConverterAttribute(ICustomAttributeProvider provider, string text)
        {
            foreach (var attribute in provider.GetCustomAttributes(true).Where(a => a.GetType().Name == "TypeConverterAttribute"))
            {
                var typeName = attribute.GetType().GetProperty("ConverterTypeName")?.GetValue(attribute) as string;
                var converterType = string.IsNullOrEmpty(typeName) ? null : Type.GetType(typeName);
                var method = converterType?.GetMethod("ConvertFromInvariantString", new[] { typeof(string) });
                if (method != null)
                {
                    return method.Invoke(Activator.CreateInstance(converterType), new object[] { text });
                }
            }
            return None;
        }
    }
}
