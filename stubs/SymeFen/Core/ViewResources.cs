// Stand-in for SymeFen.Mobile.Core (ObservableObject, ViewResourceAttribute, ViewResources): written from the app's callers.
// Texts come from the app's ILocalizationService: section "<ResourcesClassName>" (then its base classes, then "Common"),
// "<ResourcesClassName>.Loading" (then "Common.Loading"), "Common", "Common.Loading" and "Errors". A missing key yields the key.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace SymeFen.Mobile.Core
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<TValue>(ref TValue backingStore, TValue value, [CallerMemberName] string propertyName = null, Action onChanged = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(backingStore, value))
            {
                return false;
            }
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ViewResourceAttribute : Attribute
    {
    }

    public class ViewResourceItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public abstract class ViewResources : ObservableObject
    {
        const string CommonSection = "Common";
        const string LoadingSuffix = ".Loading";

        protected abstract Type ViewModelType { get; }

        public IEnumerable<ViewResourceItem> LoadingMessages
        {
            get
            {
                var items = new Dictionary<string, string>();
                foreach (var section in Sections(LoadingSuffix, CommonSection + LoadingSuffix))
                {
                    foreach (var pair in Texts(section).Where(p => !items.ContainsKey(p.Key)))
                    {
                        items[pair.Key] = pair.Value;
                    }
                }
                return items.Select(p => new ViewResourceItem { Key = p.Key, Value = p.Value }).ToList();
            }
        }

        string _Title = "";

        [ViewResource]
        public string Title
        {
            get => _Title;
            set => SetProperty(ref _Title, value);
        }

        public void LoadResources(bool reload)
        {
            LoadResources();
        }

        public virtual void LoadResources()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.PropertyType == typeof(string) && property.CanWrite && property.IsDefined(typeof(ViewResourceAttribute), true))
                {
                    property.SetValue(this, Find(property.Name, Sections("", CommonSection)));
                }
            }
        }

        public string GetNonPropertyField(string key) => Find(key, Sections("", CommonSection));

        public string GetLoadingMessage(string key) => Find(key, Sections(LoadingSuffix, CommonSection + LoadingSuffix));

        public string GetCommonField(string key) => Find(key, new[] { CommonSection });

        public string GetCommonLoadingMessage(string key) => Find(key, new[] { CommonSection + LoadingSuffix });

        public string GetErrorMessage(string key) => Find(key, new[] { "Errors" });

        internal string GetCommonField(string key, string fallback) => Texts(CommonSection).TryGetValue(key, out var text) ? text : fallback;

        IEnumerable<string> Sections(string suffix, string last)
        {
            for (var type = GetType(); type != typeof(ViewResources); type = type.BaseType)
            {
                yield return type.Name + suffix;
            }
            yield return last;
        }

        static string Find(string key, IEnumerable<string> sections)
        {
            foreach (var section in sections)
            {
                if (Texts(section).TryGetValue(key, out var text))
                {
                    return text;
                }
            }
            return key;
        }

        static IDictionary<string, string> Texts(string section)
        {
            return DependencyService.Resolve<ILocalizationService>()?.GetTexts(section) ?? new Dictionary<string, string>();
        }
    }
}
