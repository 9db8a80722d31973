/*
 * Lets the signed-in user log out or change their password over HTTP, using the session cookie
 * held in App.sid and the base address in App.Url. Logout sends a GET to the logout endpoint,
 * clears App.sid on success, shows the login page and quits the app. The password change
 * serializes the new password to JSON and PUTs it to the user resource, with the button handler
 * showing an activity indicator around the call. Both paths catch exceptions and report them in an
 * alert.
 */
using System;
using Newtonsoft.Json;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using DevExpress.XamarinForms.Charts;
using DevExpress.XamarinForms.Editors;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.Navigation;
namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class user_settings : ContentPage
    {
        
        
      

        public user_settings()
        {
            InitializeComponent();

        }


        private async void logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                HttpClientHandler handler = new HttpClientHandler();
                // Redirects are not followed, so a redirect reply reaches EnsureSuccessStatusCode
                // as a 3xx status, which it treats as failure.
                handler.AllowAutoRedirect = false;

                HttpClient client = new HttpClient(handler);

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, App.Url + "api/method/logout");

                request.Headers.Add("Accept", "application/json");
                // App.sid goes in as the raw Cookie header value, so it must already be in
                // name=value form.
                request.Headers.Add("Cookie", App.sid);

                HttpResponseMessage response = await client.SendAsync(request);
                 // A non-2xx reply throws here, skipping the session clearing and navigation so
                 // the user stays signed in and sees the error.
                 response.EnsureSuccessStatusCode();
                 App.sid = null;

                 client.DefaultRequestHeaders.Clear();
                await Navigation.PushAsync(new NavigationPage(new Ixtetia.Views.LoginPage()));
                Application.Current.MainPage = new NavigationPage(new Ixtetia.Views.LoginPage());

                Application.Current.Quit();
                
            }

            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");

            }
        }

        private async System.Threading.Tasks.Task UpdatePasswordAsync()
        {
            try
            {

                // The resource id is the user name with a fixed domain appended.
                string baseURL = App.Url + "api/resource/User/"+ App.UserName.ToString() + "@company.example";
                HttpClient hc = new HttpClient();
                hc.DefaultRequestHeaders.Accept.Clear();
                hc.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                hc.DefaultRequestHeaders.Add("Cookie", App.sid);
                // Serializes to a single new_password property taken from the passtext entry.
                var json = JsonConvert.SerializeObject(new
                {

                    new_password = passtext.Text,

                }


                  );

               



                var content_post = new StringContent(json, Encoding.UTF8, "application/json");
                 var  response_post = await hc.PutAsync(baseURL, content_post);
                 
                  // A failed status is reported by alert without throwing, so only network or
                  // serialization errors reach the catch.
                  if (response_post.IsSuccessStatusCode)
                {
                    await DisplayAlert("تحديث بيانات", "تمت عملية التحديث بنجاح", "تم");

                }
                else
                {

                    await DisplayAlert("خطاء", "لم يتم تحديث كلمة المرور", "تم");

                }



            }
            catch (Exception ex)
            {
                await DisplayAlert("خطاء", ex.Message.ToString(), "موافق");
            }

        }

        async void updatepass_Clicked(System.Object sender, System.EventArgs e)
        {
            activity.Color = Color.DarkRed;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            activity.IsRunning = true;
            // Because UpdatePasswordAsync awaits its alerts, the indicator stays visible until the
            // alert is dismissed.
            await UpdatePasswordAsync();

            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
    
    }

    
}
