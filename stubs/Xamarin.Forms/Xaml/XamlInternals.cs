// Stand-in for Xamarin.Forms.Xaml.Internals (service provider pieces that XamlC-style code builds) and
// Xamarin.Forms.Internals (NameScope, INameScope, IDataTemplate, ResourceLoader): written from the app's callers
// (PriorAuthItemTemplate.xaml.g.cs, ClaimDetailsView.Layout.cs) and the stand-in's XAML loader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml.Internals
{
    public static class XamlLoader
    {
        // When set and it returns XAML for a type, LoadFromXaml uses that text instead of the embedded resource.
        public static Func<Type, string> XamlFileProvider { get; set; }
    }

    public class XamlServiceProvider : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void Add(Type type, object service)
        {
            services[type] = service;
        }

        public object GetService(Type serviceType)
        {
            return services.TryGetValue(serviceType, out var service) ? service : null;
        }
    }

    public class SimpleValueTargetProvider : IProvideValueTarget, IReferenceProvider
    {
        readonly object[] objectAndParents;
        readonly INameScope scope;

        public SimpleValueTargetProvider(object[] objectAndParents)
            : this(objectAndParents, null, null)
        {
        }

        /// <summary>
        /// A null or empty array is not rejected here, unlike Xamarin.Forms, which throws;
        /// TargetObject then fails only when it is read.
        /// </summary>
        public SimpleValueTargetProvider(object[] objectAndParents, object targetProperty, INameScope scope)
        {
            this.objectAndParents = objectAndParents;
            TargetProperty = targetProperty;
            this.scope = scope;
        }

        public object TargetObject => objectAndParents[0];
        public object TargetProperty { get; }
        public IEnumerable<object> ParentObjects => objectAndParents;

        public object FindByName(string name)
        {
            return scope?.FindByName(name) ?? objectAndParents.OfType<BindableObject>()
                .Select(o => NameScope.GetNameScope(o)?.FindByName(name)).FirstOrDefault(o => o != null);
        }
    }

    public class XmlNamespaceResolver : IXmlNamespaceResolver
    {
        readonly Dictionary<string, string> namespaces = new Dictionary<string, string>();

        public void Add(string prefix, string ns)
        {
            namespaces[prefix] = ns;
        }

        /// <summary>
        /// The scope argument is ignored, and the live dictionary is handed out; Xamarin.Forms'
        /// resolver throws NotImplementedException for this method and for LookupPrefix.
        /// </summary>
        public IDictionary<string, string> GetNamespacesInScope(XmlNamespaceScope scope) => namespaces;

        public string LookupNamespace(string prefix) => namespaces.TryGetValue(prefix, out var ns) ? ns : null;

        public string LookupPrefix(string namespaceName) => namespaces.FirstOrDefault(p => p.Value == namespaceName).Key;
    }

    public class XamlTypeResolver : IXamlTypeResolver
    {
        readonly IXmlNamespaceResolver namespaceResolver;

        public XamlTypeResolver(IXmlNamespaceResolver namespaceResolver, Assembly currentAssembly)
        {
            this.namespaceResolver = namespaceResolver;
            XamlTypes.LoadReferences(currentAssembly);
        }

        public Type Resolve(string qualifiedTypeName, IServiceProvider serviceProvider = null)
        {
            return TryResolve(qualifiedTypeName, out var type) ? type : throw new XamlParseException($"Type {qualifiedTypeName} not found");
        }

        public bool TryResolve(string qualifiedTypeName, out Type type)
        {
            type = XamlTypes.Resolve(qualifiedTypeName, namespaceResolver.LookupNamespace);
            return type != null;
        }
    }

    public class XmlLineInfoProvider : IXmlLineInfoProvider
    {
        public XmlLineInfoProvider(IXmlLineInfo xmlLineInfo)
        {
            XmlLineInfo = xmlLineInfo;
        }

        public IXmlLineInfo XmlLineInfo { get; }
    }
}

namespace Xamarin.Forms.Internals
{
    public interface INameScope
    {
        object FindByName(string name);
        void RegisterName(string name, object scopedElement);
    }

    public class NameScope : INameScope
    {
        public static readonly BindableProperty NameScopeProperty =
            BindableProperty.CreateAttached("NameScope", typeof(INameScope), typeof(NameScope), null);

        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        object INameScope.FindByName(string name)
        {
            return names.TryGetValue(name, out var element) ? element : null;
        }

        void INameScope.RegisterName(string name, object scopedElement)
        {
            if (names.ContainsKey(name))
            {
                throw new ArgumentException($"An element with the name \"{name}\" already exists in this NameScope");
            }
            names[name] = scopedElement;
        }

        public static INameScope GetNameScope(BindableObject bindable) => (INameScope)bindable.GetValue(NameScopeProperty);

        public static void SetNameScope(BindableObject bindable, INameScope value) => bindable.SetValue(NameScopeProperty, value);
    }

    // Implemented by DataTemplate/ControlTemplate: the factory that builds a new copy of the template's content.
    public interface IDataTemplate
    {
        Func<object> LoadTemplate { get; set; }
    }

    public static class ResourceLoader
    {
        // When set and it returns XAML for an assembly and resource path, LoadFromXaml uses that text.
        public static Func<ResourceLoadingQuery, string> ResourceProvider { get; set; }

        public static bool CanProvideContentFor(ResourceLoadingQuery rlq) => ResourceProvider?.Invoke(rlq) != null;

        public class ResourceLoadingQuery
        {
            public AssemblyName AssemblyName { get; set; }
            public string ResourcePath { get; set; }
        }
    }
}
