/*
 * StackLayout that creates one child view per item of ItemsSource from ItemTemplate and uses each
 * item as its child's binding context. Replacing the source, replacing the template, or a change
 * notification from an observable source rebuilds all children from scratch.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class StackLayoutList : StackLayout
    {
        public static BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(StackLayoutList),
            propertyChanged: (b, o, n) =>
            {
                var list = (StackLayoutList)b;
                // Detaching from the old collection stops its later changes from re-rendering this
                // list after it has been swapped out.
                if (o is INotifyCollectionChanged oldItems)
                {
                    oldItems.CollectionChanged -= list.OnItemsChanged;
                }
                if (n is INotifyCollectionChanged newItems)
                {
                    newItems.CollectionChanged += list.OnItemsChanged;
                }
                list.Render();
            });

        public static BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(StackLayoutList),
            propertyChanged: (b, o, n) => ((StackLayoutList)b).Render());

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Render();

        private void Render()
        {
            // Children are cleared first, so a null source or template leaves the layout empty.
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                // A template may produce either a View directly or a ViewCell, in which case the
                // cell's View is used.
                var view = content as View ?? (content as ViewCell)?.View;
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
