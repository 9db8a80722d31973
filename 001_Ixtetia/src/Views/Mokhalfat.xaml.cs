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

        public class mokhalfatlomatApi
        {
            private class TathlomResponse<T>
            {
                public List<T> Data { get; set; }
            }

            private static string BaseUrl => App.Url + "api/resource/Mokhalfat?fields=\"*\"";

            public static async Task<List<Mokhalfats>> GetMokhalfatAsync()
            {
                var client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("Cookie", App.sid);
                var response = await client.GetAsync(BaseUrl);
                var jsonString = await response.Content.ReadAsStringAsync();
                var data = JsonConvert.DeserializeObject<TathlomResponse<Mokhalfats>>(jsonString);
                return data.Data;
            }
        }

        public Mokhalfat()
		{
			InitializeComponent();

            FillListView();
		}

        void r2_Refreshing(System.Object sender, System.EventArgs e)
        {
            r2.IsRefreshing = true;
            FillListView();
            r2.IsRefreshing = false;
        }

        async void FillListView()
        {
            var Mokhalfatlist = await mokhalfatlomatApi.GetMokhalfatAsync();
            mokhalfatCollectionView.ItemsSource = Mokhalfatlist;
        }
    }
}
