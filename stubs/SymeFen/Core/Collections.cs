// Stand-in for SymeFen.Mobile.Core.BatchableObservableCollection<T> and SymeFen.Mobile.Core.Manager.SingletonManager<T>: written from the app's callers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SymeFen.Mobile.Core
{
    public class BatchableObservableCollection<T> : ObservableCollection<T>
    {
        public BatchableObservableCollection()
        {
        }

        public BatchableObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items, bool replaceAll = false)
        {
            CheckReentrancy();
            if (replaceAll)
            {
                Items.Clear();
            }
            foreach (var item in items)
            {
                Items.Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}

namespace SymeFen.Mobile.Core.Manager
{
    public static class SingletonManager<T> where T : class, new()
    {
        static readonly Lazy<T> Instance = new Lazy<T>(() => new T());

        public static T Default => Instance.Value;
    }
}
