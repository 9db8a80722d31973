/*
 * Runs the login screen. The login button checks for internet access, posts the entered user name
 * and password as a form to the server's login endpoint, and on a success status stores the
 * session cookie and user name in App before making the main page the app root. The other buttons
 * push the contact-info and web pages. The activity indicator is hidden again on every outcome.
 */
using Ixtetia.views;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using System.Linq;

namespace Ixtetia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();

        }
        async void contact_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Contactinfo());

        }


        async void LoginButton_Clicked(object sender, EventArgs e)
        {
            // Without internet access the handler returns before showing the indicator or sending
            // anything.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayAlert("لا يوجد اتصال بالانترنت", "تاكد من اتصالك بالانترنت", "ok");
                return;
            }
            activity.Color = Color.DarkRed;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            activity.IsRunning = true;




            try
            {
                var url = App.Url + "api/method/login";
                // Null entry text is sent as an empty string, so the form always carries both usr
                // and pwd.
                var credentials = new FormUrlEncodedContent(new Dictionary<string, string> { ["usr"] = nu_gu.Text ?? "", ["pwd"] = Password.Text ?? "" });

                // Redirects are not followed, so the headers inspected are those of the login
                // response itself.
                var handler = new HttpClientHandler { AllowAutoRedirect = false, UseCookies = true };
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "application/json");




                HttpResponseMessage response = await client.PostAsync(url, credentials);

                if (response.IsSuccessStatusCode)

                {

                    // Only the first Set-Cookie value is kept; if none is present, GetValues
                    // throws and the catch block shows the error.
                    App.sid = response.Headers.GetValues("Set-Cookie").First();
                    App.UserName = nu_gu.Text;
                    await Navigation.PushAsync(new NavigationPage(new views.MainPage()));
                    activity.IsEnabled = false;
                    activity.IsVisible = false;
                    activity.IsRunning = false;
                    Application.Current.MainPage = new NavigationPage(new views.MainPage());

                }

                else
                {
                    activity.IsEnabled = false;
                    activity.IsVisible = false;
                    activity.IsRunning = false;
                    await DisplayAlert("تنبية", "بيانات الدخول غير صحيحة ", "موافق", "الغاء");

                }
            }
            catch (Exception ex)
            {
                activity.IsEnabled = false;
                activity.IsVisible = false;
                activity.IsRunning = false;
                // Errors from the request or from navigation end up here.
                await DisplayAlert("خطاء", ex.Message.ToString(), "موافق");
            }
        }




        async void website_Clicked(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new Webpage());
           
        }





    }
}
