/*
 * Fetches a list of records from a web API resource and shows them in a collection view, both when
 * the page is built and on pull-to-refresh. The API helper sends a GET carrying the session cookie
 * and returns the JSON body's Data list. FillListView binds that list or shows its error in an
 * alert.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Ixtetia.views
{
    public partial class Mokhalfat : ContentPage
    {
        public class Mokhalfats
        {
            public string name { get; set; }

            public string mokhalfat_type { get; set; }
            public string mokhalfh_date { get; set; }
            public string moakib_name { get; set; }
            public string details { get; set; }
        }

        public class MokhalfatApi
        {
            private class MokhalfatResponse<T>
            {
                public List<T> Data { get; set; }
            }

            /// <summary>
            /// The fields query requests every field, and the URL is rebuilt from App.Url on each
            /// access.
            /// </summary>
            private static string BaseUrl => App.Url + "api/resource/Mokhalfat?fields=\"*\"";

            public static async Task<List<Mokhalfats>> GetMokhalfatAsync()
            {
                var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Cookie", App.sid);
                var response = await client.GetAsync(BaseUrl);
                // A non-success status throws here, so the caller shows an alert instead of
                // parsing an error body.
                response.EnsureSuccessStatusCode();
                var jsonString = await response.Content.ReadAsStringAsync();
                var data = JsonConvert.DeserializeObject<MokhalfatResponse<Mokhalfats>>(jsonString);
                return data.Data;
            }
        }

        public Mokhalfat()
		{
			InitializeComponent();

            // Not awaited, so the constructor returns before the data arrives, while failures are
            // still caught inside FillListView.
            FillListView();
		}

        async void r2_Refreshing(System.Object sender, System.EventArgs e)
        {
            r2.IsRefreshing = true;
            await FillListView();
            // FillListView catches its own exceptions, so the spinner is cleared even when loading
            // fails.
            r2.IsRefreshing = false;
        }

        async Task FillListView()
        {
            try
            {
                var Mokhalfatlist = await MokhalfatApi.GetMokhalfatAsync();
                mokhalfatCollectionView.ItemsSource = Mokhalfatlist;
            }
            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }
    }
}
