// Stand-in for DevExpress.XamarinForms.CollectionView (not served on NuGet): a list built on a
// Xamarin.Forms StackLayout, one view per item, the selected item shown from its own template.
using System.Collections;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/collectionview", "DevExpress.XamarinForms.CollectionView")]

namespace DevExpress.XamarinForms.CollectionView
{
    public enum SelectionMode { Single }

    public class DXCollectionView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(DXCollectionView), null, propertyChanged: Rebuild);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(DXCollectionView), null, propertyChanged: Rebuild);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }
        public DataTemplate SelectedItemTemplate { get; set; }
        public SelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Every item view is rebuilt whenever ItemsSource or SelectedItem is set, but changes
        /// inside the collection are not watched in this stub, unlike DevExpress, whose list
        /// follows INotifyCollectionChanged sources.
        /// </summary>
        static void Rebuild(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (DXCollectionView)bindable;
            list.Children.Clear();
            if (list.ItemsSource == null)
                return;
            foreach (var item in list.ItemsSource)
            {
                var template = Equals(item, list.SelectedItem) && list.SelectedItemTemplate != null ? list.SelectedItemTemplate : list.ItemTemplate;
                var view = (View)template.CreateContent();
                view.BindingContext = item;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => list.SelectedItem = item;
                view.GestureRecognizers.Add(tap);
                list.Children.Add(view);
            }
        }
    }

    /// <summary>The list above needs no registration.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}
