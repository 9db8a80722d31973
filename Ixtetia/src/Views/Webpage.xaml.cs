using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Webpage : ContentPage
    {
        public Webpage()
        {
            // Builds the WebView of the company's website from Webpage.xaml.
            InitializeComponent();
        }
    }
}
