/*
 * Code-behind for a carousel page whose content is declared in its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About : CarouselPage
    {
        public About()
        {
            // Builds the XAML content; elements named in XAML are null until this runs.
            InitializeComponent();
        }

    }
}
