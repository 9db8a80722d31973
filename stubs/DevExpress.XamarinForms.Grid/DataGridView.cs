// Stand-in for DevExpress.XamarinForms.Grid (not served on NuGet): a grid built on a
// Xamarin.Forms StackLayout, a header of the columns' captions, then a row per item holding
// each column's FieldName value. Properties that only style are plain properties.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace DevExpress.XamarinForms.DataGrid
{
    public enum EditorShowMode { Never }

    public enum FullSwipeMode { Both }

    public enum AutoFilterCondition { Like, Equals }

    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public bool AllowAutoFilter { get; set; }

        public virtual string Format(object value) => value?.ToString() ?? "";
    }

    public class TextColumn : GridColumn { }

    public class CheckBoxColumn : GridColumn { }

    public class NumberColumn : GridColumn { }

    public class DateColumn : GridColumn
    {
        public string DisplayFormat { get; set; }

        public override string Format(object value) =>
            value is DateTime date && DisplayFormat != null ? date.ToString(DisplayFormat) : base.Format(value);
    }

    public class ColumnHeaderStyle
    {
        public Thickness Padding { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FontColor { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public double FontSize { get; set; }
    }

    public class CellStyle
    {
        public Thickness Padding { get; set; }
        public Color BackgroundColor { get; set; }
        public Color BorderColor { get; set; }
        public Color FontColor { get; set; }
        public double FontSize { get; set; }
        public Color SelectionColor { get; set; }
        public Color SelectionFontColor { get; set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public object Item { get; set; }
    }

    public class DataGridView : StackLayout
    {
        IEnumerable itemsSource;

        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            // Rows are built only when ItemsSource is assigned, so columns or items changed later
            // show only after the next assignment; the DevExpress grid follows its columns and
            // observable sources as they change.
            set { itemsSource = value; Rebuild(); }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public ColumnHeaderStyle ColumnHeaderStyle { get; set; }
        public CellStyle CellStyle { get; set; }
        public bool ShowFilterIcon { get; set; }
        public bool ReduceHeightToContent { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public FullSwipeMode FullSwipeMode { get; set; }
        /// <summary>
        /// AllowSort, ShowAutoFilterRow and the other flags are only stored in this stub: headers
        /// don't sort and no filter row appears, unlike DevExpress, where they turn on sorting and
        /// filtering.
        /// </summary>
        public bool AllowSort { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool AllowDragDropRows { get; set; }
        public bool AllowDragDropSortedRows { get; set; }

        void Rebuild()
        {
            Children.Clear();
            var header = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (var column in Columns)
                header.Children.Add(new Label { Text = column.Caption });
            Children.Add(header);
            if (itemsSource == null)
                return;
            foreach (var item in itemsSource)
            {
                var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                foreach (var column in Columns)
                    row.Children.Add(new Label { Text = column.Format(item.GetType().GetProperty(column.FieldName)?.GetValue(item)) });
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Item = item });
                row.GestureRecognizers.Add(tap);
                Children.Add(row);
            }
        }
    }

    /// <summary>The grid above needs no registration.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}
