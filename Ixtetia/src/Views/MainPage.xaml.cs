/*
 * Builds the app's main tabbed page. The constructor sizes five tiles from the device's display
 * metrics so they scale with screen size. Each button handler opens one section by pushing a fresh
 * page, wrapped in its own NavigationPage, onto this page's navigation stack. Every handler
 * catches any exception from navigation and shows its message in an alert.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : TabbedPage
    {
        public MainPage()
        {
            // The named tiles row0 to row4 are assigned by InitializeComponent, so sizing them
            // must come after this call.
            InitializeComponent();
            // MainDisplayInfo reports pixels, so dividing by Density gives the device-independent
            // units that WidthRequest expects, and the tile takes three quarters of that. Example:
            // 1080 px at density 3 gives 360 units, so 270.
            row0.WidthRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.75));
            row1.WidthRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.75));
            row2.WidthRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.75));
            row3.WidthRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.75));
            row4.WidthRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density * 0.75));


            // Height is in pixels too, so it is divided by Density as well; the tile then takes a
            // seventh of that. Example: 2340 px at density 3 gives 780 units, so 111.
            row0.HeightRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 7));
            row1.HeightRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 7));
            row2.HeightRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 7));
            row3.HeightRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 7));
            row4.HeightRequest = Convert.ToInt32(Math.Round(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / 7));

        }
        /// <summary>
        /// These handlers are async void, so no caller awaits them and an exception leaving one
        /// could not be handled there; the try/catch keeps failures inside and reports them.
        /// </summary>
        async void btnemp_Clicked(object sender, EventArgs e)
        {
            try
            {

                // An animated push that builds a new page instance on each tap. If this page is
                // not hosted in a NavigationPage, PushAsync throws and the alert below shows that
                // error.
                await this.Navigation.PushAsync(new NavigationPage(new Employee()), true);
            }
            catch (Exception ex)
            {
                // Shows the exception's message under a fixed Arabic title and button text.
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }


        }

        /// <summary>
        /// Follows the same push-and-alert pattern as the handler above, opening main_tathlomat.
        /// </summary>
        async void btntathlomat_Clicked(object sender, EventArgs e)
        {
            try
            {

                await this.Navigation.PushAsync(new NavigationPage(new main_tathlomat()), true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }


        }
        async void btnmokhalfat_Clicked(object sender, EventArgs e)
        {
            try
            {

                await this.Navigation.PushAsync(new NavigationPage(new Mokhalfat()), true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }


        }
        async void btnsolfh_Clicked(object sender, EventArgs e)
        {
            try
            {

                await this.Navigation.PushAsync(new NavigationPage(new solfh()), true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }


        }

        async void btnmonthly_Clicked(object sender, EventArgs e)
        {
            try
            {

                await this.Navigation.PushAsync(new NavigationPage(new monthly()), true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }
        }
        /// <summary>
        /// Pushes user_settings with the same push-and-alert pattern as the handlers above.
        /// </summary>
        async void Btnsettings_Clicked(object sender, EventArgs e)
        {
            try
            {

                await this.Navigation.PushAsync(new NavigationPage(new user_settings()), true);
            }
            catch (Exception ex)
            {
                await DisplayAlert("لقد حصل خطاء", ex.Message.ToString(), "خطاء");
            }


        }
    }
}
