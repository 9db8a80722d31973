// Stand-in for DevExpress.XamarinForms.Editors (not served on NuGet): the editors that the
// app's XAML uses, built on Xamarin.Forms' own views. Properties that only style are plain
// properties and change nothing that is shown.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/editors", "DevExpress.XamarinForms.Editors")]

namespace DevExpress.XamarinForms.Editors
{
    public enum BoxMode { Outlined, Filled }

    public enum IconVisibility { Never }

    public enum CornerMode { Round }

    /// <summary>A text field: an Entry.</summary>
    public class TextEdit : Entry
    {
        public bool AllowAnimation { get; set; }
        public Color BorderColor { get; set; }
        public double BorderThickness { get; set; }
        public BoxMode BoxMode { get; set; }
        public Thickness BoxPadding { get; set; }
        public IconVisibility ClearIconVisibility { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public ImageSource EndIcon { get; set; }
        public bool IsLabelFloating { get; set; }
        public bool IsStartIconVisible { get; set; }
        public string LabelText { get; set; }
        public string Mask { get; set; }
        public char MaskPlaceholderChar { get; set; }
        public string HelpText { get; set; }
        public Color HelpTextColor { get; set; }
        [TypeConverter(typeof(FontSizeConverter))]
        public double BottomTextFontSize { get; set; }
        public string BottomTextFontFamily { get; set; }
        public TextAlignment IconVerticalAlignment { get; set; }
        public TextAlignment TextHorizontalAlignment { get; set; }
    }

    /// <summary>A text field that hides its text.</summary>
    public class PasswordEdit : TextEdit
    {
        public PasswordEdit()
        {
            IsPassword = true;
        }

        public ImageSource HidePasswordIcon { get; set; }
    }

    /// <summary>A button.</summary>
    public class SimpleButton : Button
    {
        public double BorderThickness { get; set; }
        public CornerMode CornerMode { get; set; }
        public ImageSource Icon { get; set; }
        public Color IconColor { get; set; }
        public Color PressedBorderColor { get; set; }
        public bool ShowShadow { get; set; }
        public TextAlignment VerticalContentAlignment { get; set; }
    }

    /// <summary>A drop-down list of ItemsSource: a Picker.</summary>
    public class ComboBoxEdit : Picker
    {
        public CornerRadius CornerRadius { get; set; }
        public Color PlaceholderColor { get; set; }
    }

    /// <summary>A date field: a DatePicker whose DisplayFormat is its format.</summary>
    public class DateEdit : DatePicker
    {
        public string DisplayFormat { get => Format; set => Format = value; }
        public BoxMode BoxMode { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Color CursorColor { get; set; }
        public Color DateIconColor { get; set; }
        public Color PickerBackgroundColor { get; set; }
        public bool UseNativePicker { get; set; }
    }

    /// <summary>The controls above need no registration.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}

namespace DevExpress.XamarinForms.Charts
{
    /// <summary>No chart is used: nothing to register.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}

namespace DevExpress.XamarinForms.Navigation
{
    /// <summary>No DevExpress navigation control is used: nothing to register.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}

namespace DevExpress.XamarinForms.DataForm
{
    /// <summary>No data form is used: nothing to register.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}

namespace DevExpress.XamarinForms.Popup
{
    /// <summary>No popup is used: nothing to register.</summary>
    public static class Initializer
    {
        public static void Init() { }
    }
}
