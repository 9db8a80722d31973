/*
 * Loads monthly records from a web API and shows them in a collection view, with pull-to-refresh
 * reloading them. The constructor and the refresh handler both go through FillListView, which asks
 * MonthlyApi for the list and assigns it as ItemsSource. Any failure is shown as an alert.
 * MonthlyApi sends the session cookie from App.sid and unwraps the Data list from the response
 * envelope.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class monthly : ContentPage
    {
     
        public monthly()
        {
            InitializeComponent();
            FillListView();
        }
        private async Task FillListView()
        {
            try
            {
                var monthlylist = await MonthlyApi.GetMonthlyAsync();

                monthlyCollectionView.ItemsSource = monthlylist;
            }
            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }

        public class MonthlyApi
        {
            /// <summary>
            /// The query requests every field, newest creation first, and is rebuilt on each access
            /// from the current App.Url.
            /// </summary>
            private static string BaseUrl => App.Url + "api/resource/monthly_gurad_data?fields=[\"*\"]&order_by=creation desc";

            public static async Task<List<Monthly>> GetMonthlyAsync()
            {
                var _httpClient = new HttpClient();
                _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _httpClient.DefaultRequestHeaders.Add("Cookie", App.sid);

                var response = await _httpClient.GetAsync(BaseUrl);
                // A non-success status throws here, so FillListView's catch shows it as an alert.
                response.EnsureSuccessStatusCode();

                var json = await response.Content.ReadAsStringAsync();
                var monthly = JsonConvert.DeserializeObject<MonthlyResponse<Monthly>>(json);

                // This is null if the body has no matching Data property.
                return monthly.Data;
            }

            private class MonthlyResponse<T>
            {
                public List<T> Data { get; set; }
            }
        }

        public class Monthly
        {
            public string month { get; set; }

            public string moke { get; set; }
            public string details { get; set; }



        }

        private async void r2_Refreshing(object sender, EventArgs e)
        {
            try
            {
                r2.IsRefreshing = true;

                await FillListView();
                // Clears the spinner once loading completes.
                r2.IsRefreshing = false;




            }
            catch (Exception ex)
            {
                r2.IsRefreshing = false;
                DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }
    }
}
