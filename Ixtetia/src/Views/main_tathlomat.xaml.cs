/*
 * Loads the Tathlomat records from the server and shows them in a collection view, and also
 * supports pull-to-refresh and opening a page for a new record. The constructor starts the load,
 * and the refresh handler reloads the list. Each load uses a new HttpClient that sends the session
 * cookie, fails on a non-success status, and returns the Data list from the deserialized JSON.
 * Errors are shown to the user as alert dialogs.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class main_tathlomat : ContentPage
    {



        public class Tathlom
        {
            public string name { get; set; }
            public string Tathlom_type { get; set; }
            public DateTime Tathlom_date { get; set; }
            public string icon { get; set; }
            public string Tathlom_result { get; set; }
            public string tathlom_details { get; set; }
        }

        public class TathlomatApi
        {
            /// <summary>
            /// The query asks for all fields, leaves out rows whose docstatus is 2, and sorts by
            /// creation time, newest first.
            /// </summary>
            private static string BaseUrl => App.Url + "api/resource/Tathlomat?fields=[\"*\"]&filters=[[\"docstatus\", \"!=\", \"2\"]] &order_by=creation desc";

            public static async Task<List<Tathlom>> GetTathlomatAsync()
            {
                HttpClient _httpClient = new HttpClient();
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _httpClient.DefaultRequestHeaders.Add("Cookie", App.sid);//cookie
                var response = await _httpClient.GetAsync(BaseUrl);
                // A non-2xx status throws here, and FillListView shows the error as an alert.
                response.EnsureSuccessStatusCode();
                var responseBody = await response.Content.ReadAsStringAsync();
                var tathlomResponse = JsonConvert.DeserializeObject<TathlomResponse<Tathlom>>(responseBody);
                return tathlomResponse.Data;
            }

        }
        private class TathlomResponse<T>
        {
            public List<T> Data { get; set; }
        }



        public main_tathlomat()
        {
            InitializeComponent();
            // This call is not awaited, so the page appears before the data arrives. FillListView
            // catches its own exceptions.
            FillListView();


        }
        private async Task FillListView()
        {
            try
            {
                var list = await TathlomatApi.GetTathlomatAsync();

                tathlomCollectionView.ItemsSource = list;
            }
            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }

        private async void NewTathlom_Clicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new New_tathlomat());

            }
            catch (Exception ex)
            { await DisplayAlert("error", ex.Message.ToString(), "ok"); }
        }

        private async void r2_Refreshing(object sender, EventArgs e)
        {
            try
            {
                // FillListView catches load errors itself, so the line that clears IsRefreshing
                // still runs after a failed load.
                r2.IsRefreshing = true;
                await FillListView();
                r2.IsRefreshing = false;
            }
            catch (Exception ex) { DisplayAlert("error", ex.Message.ToString(), "ok"); }

        }
    }
}
