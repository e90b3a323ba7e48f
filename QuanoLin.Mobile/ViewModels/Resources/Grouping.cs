/*
 * Holds one keyed group: a batchable observable collection whose Key is set once and whose items
 * are copied in by the constructor.
 */
using System.Collections.Generic;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.Resources
{
    public class Grouping<K, T> : BatchableObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
