// Stand-in for Xamarin.Forms.Xaml's markup extensions ({Binding}, {StaticResource}, {OnPlatform}, {x:Reference},
// {TemplateBinding}, {x:Null}) and their service interfaces: written from the app's XAML and its hand-expanded XamlC code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Xamarin.Forms.Xaml.Internals;

namespace Xamarin.Forms.Xaml
{
    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IProvideValueTarget
    {
        object TargetObject { get; }
        object TargetProperty { get; }
    }

    public interface IReferenceProvider
    {
        object FindByName(string name);
    }

    public interface IXamlTypeResolver
    {
        Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null);
        bool TryResolve(string qualifiedTypeName, out Type type);
    }

    public interface IXmlLineInfoProvider
    {
        IXmlLineInfo XmlLineInfo { get; }
    }

    [ContentProperty("Path")]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = ".";
        public BindingMode Mode { get; set; } = BindingMode.Default;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }
        public object Source { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty("Path")]
    public sealed class TemplateBindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = ".";
        public BindingMode Mode { get; set; } = BindingMode.Default;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public string StringFormat { get; set; }

        public BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            return new TemplateBinding(Path, Mode, Converter, ConverterParameter, StringFormat);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    // Looks the key up in the resources of the objects being built (innermost first), then the outermost element's
    // parents, then Application.Current.Resources.
    [ContentProperty("Key")]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null serviceProvider is not rejected here, unlike Xamarin.Forms, which throws
            // ArgumentNullException; the lookup then skips the parent objects and searches only
            // Application.Current.Resources.
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as SimpleValueTargetProvider;
            if (TryFind(target?.ParentObjects ?? Enumerable.Empty<object>(), Key, out var value))
            {
                return value;
            }
            throw new XamlParseException($"StaticResource not found for key {Key}");
        }

        internal static bool TryFind(IEnumerable<object> parents, string key, out object value)
        {
            Element outermost = null;
            foreach (var item in parents)
            {
                if (TryGet(ResourcesOf(item), key, out value))
                {
                    return true;
                }
                outermost = item as Element ?? outermost;
            }
            for (var parent = outermost?.Parent; parent != null; parent = parent.Parent)
            {
                if (TryGet(ResourcesOf(parent), key, out value))
                {
                    return true;
                }
            }
            value = null;
            return TryGet(ResourcesOf(Application.Current), key, out value);
        }

        static ResourceDictionary ResourcesOf(object item)
        {
            return item as ResourceDictionary ?? (item is IResourcesProvider provider && provider.IsResourcesCreated ? provider.Resources : null);
        }

        static bool TryGet(ResourceDictionary resources, string key, out object value)
        {
            value = null;
            if (resources == null)
            {
                return false;
            }
            if (resources.TryGetValue(key, out value))
            {
                return true;
            }
            foreach (var merged in resources.MergedDictionaries.Reverse())
            {
                if (TryGet(merged, key, out value))
                {
                    return true;
                }
            }
            return false;
        }
    }

    // Values stay strings (or what a nested extension gave); the loader converts them to the target property's type.
    public sealed class OnPlatformExtension : IMarkupExtension
    {
        public object Default { get; set; }
        public object Android { get; set; }
        public object iOS { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var value = Device.RuntimePlatform == Device.iOS ? iOS : Device.RuntimePlatform == Device.Android ? Android : null;
            if (value != null || Default != null)
            {
                return value ?? Default;
            }
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            return (target?.TargetProperty as BindableProperty)?.DefaultValue;
        }
    }

    [ContentProperty("Name")]
    public sealed class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null serviceProvider leads to the XamlParseException below in this stub;
            // Xamarin.Forms throws ArgumentNullException for it.
            var provider = serviceProvider?.GetService(typeof(IReferenceProvider)) as IReferenceProvider;
            return provider?.FindByName(Name) ?? throw new XamlParseException($"Can not find the object referenced by `{Name}`");
        }
    }

    public sealed class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider) => null;
    }
}
