using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixtetia
{
    public partial class App : Application
    {
        public static string sid { set; get; }
        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(new views.login());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
