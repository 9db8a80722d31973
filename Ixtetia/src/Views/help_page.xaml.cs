/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in build-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class help_page : ContentPage
    {
        public help_page()
        {
            InitializeComponent();
        }
    }
}
