// Stand-in for Xamarin.Forms platform-specifics (On<T>(), iOSSpecific.Page.UseSafeArea, AndroidSpecific.TabbedPage and
// VisualElement.Elevation): written from the app's callers; the values are stored and have no effect.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public interface IConfigPlatform
    {
    }

    public interface IConfigElement<out T> where T : Element
    {
        T Element { get; }
    }

    public interface IPlatformElementConfiguration<out TPlatform, out TElement> : IConfigElement<TElement>
        where TPlatform : IConfigPlatform where TElement : Element
    {
    }

    public interface IElementConfiguration<out TElement> where TElement : Element
    {
        IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform;
    }

    public class PlatformConfigurationRegistry<TElement> : IElementConfiguration<TElement> where TElement : Element
    {
        sealed class Configuration<TPlatform> : IPlatformElementConfiguration<TPlatform, TElement> where TPlatform : IConfigPlatform
        {
            public Configuration(TElement element)
            {
                Element = element;
            }

            public TElement Element { get; }
        }

        readonly TElement _element;
        readonly Dictionary<Type, object> _platforms = new Dictionary<Type, object>();

        internal PlatformConfigurationRegistry(TElement element)
        {
            _element = element;
        }

        public IPlatformElementConfiguration<T, TElement> On<T>() where T : IConfigPlatform
        {
            if (!_platforms.TryGetValue(typeof(T), out var configuration))
            {
                _platforms[typeof(T)] = configuration = new Configuration<T>(_element);
            }
            return (IPlatformElementConfiguration<T, TElement>)configuration;
        }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class iOS : IConfigPlatform
    {
    }

    public sealed class Android : IConfigPlatform
    {
    }

    public sealed class Windows : IConfigPlatform
    {
    }

    public sealed class Tizen : IConfigPlatform
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    using FormsElement = Xamarin.Forms.Page;

    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.Create("UseSafeArea", typeof(bool), typeof(Page), false);

        public static bool GetUseSafeArea(BindableObject element) => (bool)element.GetValue(UseSafeAreaProperty);
        public static void SetUseSafeArea(BindableObject element, bool value) => element.SetValue(UseSafeAreaProperty, value);

        public static IPlatformElementConfiguration<iOS, FormsElement> SetUseSafeArea(this IPlatformElementConfiguration<iOS, FormsElement> config, bool value)
        {
            SetUseSafeArea(config.Element, value);
            return config;
        }

        public static bool UsingSafeArea(this IPlatformElementConfiguration<iOS, FormsElement> config) => GetUseSafeArea(config.Element);
    }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    using FormsElement = Xamarin.Forms.TabbedPage;
    using FormsVisualElement = Xamarin.Forms.VisualElement;

    public enum ToolbarPlacement
    {
        Default,
        Top,
        Bottom
    }

    public static class TabbedPage
    {
        public static readonly BindableProperty OffscreenPageLimitProperty = BindableProperty.Create("OffscreenPageLimit", typeof(int), typeof(TabbedPage), 3);
        public static readonly BindableProperty ToolbarPlacementProperty = BindableProperty.Create("ToolbarPlacement", typeof(ToolbarPlacement), typeof(TabbedPage), ToolbarPlacement.Top);
        public static readonly BindableProperty BarItemColorProperty = BindableProperty.Create("BarItemColor", typeof(Color), typeof(TabbedPage), Color.Default);
        public static readonly BindableProperty BarSelectedItemColorProperty = BindableProperty.Create("BarSelectedItemColor", typeof(Color), typeof(TabbedPage), Color.Default);

        public static int GetOffscreenPageLimit(BindableObject element) => (int)element.GetValue(OffscreenPageLimitProperty);
        public static void SetOffscreenPageLimit(BindableObject element, int value) => element.SetValue(OffscreenPageLimitProperty, value);
        public static ToolbarPlacement GetToolbarPlacement(BindableObject element) => (ToolbarPlacement)element.GetValue(ToolbarPlacementProperty);
        public static void SetToolbarPlacement(BindableObject element, ToolbarPlacement value) => element.SetValue(ToolbarPlacementProperty, value);
        public static Color GetBarItemColor(BindableObject element) => (Color)element.GetValue(BarItemColorProperty);
        public static void SetBarItemColor(BindableObject element, Color value) => element.SetValue(BarItemColorProperty, value);
        public static Color GetBarSelectedItemColor(BindableObject element) => (Color)element.GetValue(BarSelectedItemColorProperty);
        public static void SetBarSelectedItemColor(BindableObject element, Color value) => element.SetValue(BarSelectedItemColorProperty, value);

        public static IPlatformElementConfiguration<Android, FormsElement> SetOffscreenPageLimit(this IPlatformElementConfiguration<Android, FormsElement> config, int value)
        {
            SetOffscreenPageLimit(config.Element, value);
            return config;
        }

        public static IPlatformElementConfiguration<Android, FormsElement> SetToolbarPlacement(this IPlatformElementConfiguration<Android, FormsElement> config, ToolbarPlacement value)
        {
            SetToolbarPlacement(config.Element, value);
            return config;
        }
    }

    public static class VisualElement
    {
        public static readonly BindableProperty ElevationProperty = BindableProperty.Create("Elevation", typeof(float?), typeof(VisualElement), null);

        public static float? GetElevation(FormsVisualElement element) => (float?)element.GetValue(ElevationProperty);
        public static void SetElevation(FormsVisualElement element, float? value) => element.SetValue(ElevationProperty, value);

        public static IPlatformElementConfiguration<Android, FormsVisualElement> SetElevation(this IPlatformElementConfiguration<Android, FormsVisualElement> config, float? value)
        {
            SetElevation(config.Element, value);
            return config;
        }

        public static float? GetElevation(this IPlatformElementConfiguration<Android, FormsVisualElement> config) => GetElevation(config.Element);
    }
}
