/*
 * Backs a second Xamarin.Forms page whose constructor does nothing but create the controls
 * declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contactinfo : ContentPage
    {
        public Contactinfo()
        {
            InitializeComponent();
        }
    }
}
