/*
 * Loads records from a REST resource endpoint, sending the stored session cookie, and shows them
 * in the page's listView. The constructor starts the first load without awaiting it, and
 * pull-to-refresh runs the same load again. Selecting a row shows that record's result and status
 * in an alert. Request or parsing failures appear as an alert with the exception message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DevExpress.XamarinForms.DataGrid;
using Xamarin.Essentials;
using System.Net.Http.Headers;

namespace Ixtetia.views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Tathlomat : ContentPage
	{
        public class TathlomatApi
        {
            /// <summary>
            /// Rebuilt on each access from App.Url; fields="*" asks the server for every field, so
            /// each item can fill all Tathlom properties.
            /// </summary>
            private static string BaseUrl => App.Url + "api/resource/Tathlomat?fields=\"*\"";

            public static async Task<List<Tathlom>> GetTathlomatAsync()
            {
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The session id travels as a raw Cookie header, so requests run under the
                // signed-in session.
                client.DefaultRequestHeaders.Add("Cookie", App.sid);

                var response = await client.GetAsync(BaseUrl);
                // A non-success status throws here, and FillListView catches it and shows the
                // message.
                response.EnsureSuccessStatusCode();
                string pageContent = await response.Content.ReadAsStringAsync();
                // Json.NET matches names case-insensitively, so a top-level "data" array binds to
                // Data.
                var tathlomat = JsonConvert.DeserializeObject<TathlomResponse<Tathlom>>(pageContent).Data;

                return tathlomat;
            }

            private class TathlomResponse<T>
            {
                public List<T> Data { get; set; }
            }
        }

        public class Tathlom
        {
            public string name { get; set; }
            public string Tathlom_type { get; set; }
            public string Tathlom_date { get; set; }
            public string status { get; set; }
            public string Tathlom_result { get; set; }
        }

        public Tathlomat ()
		{
			InitializeComponent ();
            // Not awaited, so the constructor returns before the data arrives.
            FillListView();
        }
        private async Task FillListView()
        {
            try
            {
                List<Tathlom> tathlomItems = await TathlomatApi.GetTathlomatAsync();

                listView.ItemsSource = tathlomItems;
            }
            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }

        private void listView_SelectionChanged(object sender, DevExpress.XamarinForms.DataGrid.SelectionChangedEventArgs e)
        {
            if (e.Item == null)
                return;
            Tathlom _tathlom  = (Tathlom)e.Item;
            DisplayAlert("تفاصيل التظلمات", _tathlom.Tathlom_result + " " + _tathlom.status,"", "موافق");

        }

       

        private async void RefreshView_Refreshing(object sender, EventArgs e)

        {
            r1.IsRefreshing = true;
            await FillListView();
            // Reached even when loading fails, because FillListView catches its own exceptions, so
            // the spinner always stops.
            r1.IsRefreshing = false;
        }
    }
}
