// Stand-in for the SymeFen namespaces the app imports but takes nothing from, for Xamarin.Forms.SymeFen (view extensions),
// TemplateEngine.Mobile.ViewModels and the As<T>() object extension: written from the app's callers; animations finish at once.
using System;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public static class SymeFenObjectExtensions
    {
        public static T As<T>(this object value) where T : class => value as T;
    }
}

namespace Xamarin.Forms.SymeFen
{
    public static class VisualElementExtensions
    {
        public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, Action<Color> callback, uint length = 250, Easing easing = null)
        {
            callback(toColor);
            return Task.FromResult(true);
        }

        public static bool IsAndroid(this VisualElement self) => Device.RuntimePlatform == Device.Android;

        public static bool IsiOS(this VisualElement self) => Device.RuntimePlatform == Device.iOS;
    }
}

namespace TemplateEngine.Mobile.ViewModels { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Services { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Behaviors { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Common { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Converters { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.DataBinding { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Forms.Views.Interfaces { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Functions { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Helpers { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Interfaces { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Ioc { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Logger { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Messages { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Messaging.Messages { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Mobile.ViewModels { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Models { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Resources { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Service { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Tracing { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.Utils { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Core.ViewModels { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Controls.Cards { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Controls.Controls { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Controls.Core { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Controls.Structures { internal static class NamespaceAnchor { } }
namespace SymeFen.Mobile.Controls.Views { internal static class NamespaceAnchor { } }
