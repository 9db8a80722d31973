/*
 * Submits a new Tathlomat record from the page's two fields. The send button shows the spinner and
 * awaits the send. The send checks that the details aren't blank, then posts the type, the details
 * and the current time as JSON along with the session cookie. The result is reported in an alert.
 * On success the page pops itself; on a failed status or any exception it stays open, so the same
 * text can be sent again.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class New_tathlomat : ContentPage
    {
        public New_tathlomat()
        {
            InitializeComponent();
        }

        //send the grievance
        private async System.Threading.Tasks.Task SendTathlomAsync()
        {
            try
            {
                // Blank or whitespace-only details stop here, before any request, with the field
                // focused; the type field is not checked and goes as it is, even if empty.
                if (string.IsNullOrWhiteSpace(tathlom_details.Text))
                {
                    tathlom_details.Focus();
                    await DisplayAlert("خطاء", "يجب ادخال تفاصيل التظلم", "موافق");
                    return;
                }
                HttpClient hc = new HttpClient();
                hc.DefaultRequestHeaders.Accept.Clear();
                hc.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // App.sid goes in unchanged as the whole Cookie header value, so it must already
                // carry the session from login.
                hc.DefaultRequestHeaders.Add("Cookie", App.sid);
                var json = JsonConvert.SerializeObject(new
                {
                    Tathlom_type = Tathlom_type.Text,
                    tathlom_details = tathlom_details.Text,
                    Tathlom_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                });
                var response = await hc.PostAsync(App.Url + "api/resource/Tathlomat", new StringContent(json, Encoding.UTF8, "application/json"));
                if (response.IsSuccessStatusCode)
                {
                    await DisplayAlert("تقديم تظلم", "تم ارسال التظلم بنجاح", "تم");
                    await Navigation.PopAsync();
                }
                else
                {
                    await DisplayAlert("خطاء", "لم يتم ارسال التظلم", "موافق");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطاء", ex.Message.ToString(), "موافق");
            }
        }

        //send button
        private async void send_Clicked(object sender, EventArgs e)
        {
            activity.Color = Color.DarkRed;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            activity.IsRunning = true;
            // The spinner is always turned off afterwards, because SendTathlomAsync returns on
            // blank input and catches its own exceptions.
            await SendTathlomAsync();
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
    }
}
