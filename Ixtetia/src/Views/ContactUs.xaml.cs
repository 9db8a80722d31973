/*
 * Code-behind for a Xamarin.Forms page; its constructor just builds the layout declared in XAML,
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        public ContactUs()
        {
            InitializeComponent();
        }
        
    }
}
