/*
 * A page loads records from a web resource through the static SolfApi and binds them to a
 * collection view, on construction and again on pull-to-refresh. Errors surface as an alert rather
 * than propagating.
 */
using DevExpress.XamarinForms.CollectionView;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class solfh : ContentPage
	{
        public class solf
        {
            public string name { get; set; }
            public string employee_name { get; set; }
            public string solfh_id { get; set; }
            public SqlMoney solfh_money { get; set; }
            public string solfh_date { get; set; }
            public string nu_cur { get; set; }
        }
        public class SolfApi
        {
            /// <summary>
            /// Requests all fields, drops records whose docstatus is 2, and sorts newest first;
            /// being expression-bodied, App.Url is read on each call.
            /// </summary>
            private static string BaseUrl => App.Url + "api/resource/Solfh_groth?fields=[\"*\"]&filters=[[\"docstatus\", \"!=\", \"2\"]] &order_by=creation desc";
            public static async Task<List<solf>> GetSolfAsync()
            {
                var httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // The session id in App.sid is sent as a raw Cookie header to authenticate the
                // request.
                httpClient.DefaultRequestHeaders.Add("Cookie", App.sid);

                var response = await httpClient.GetAsync(BaseUrl);
                // A non-success status throws here, which FillListView's catch turns into an
                // alert.
                response.EnsureSuccessStatusCode();
                var content = await response.Content.ReadAsStringAsync();

                // Newtonsoft matches the JSON's top-level key to Data without regard to case.
                return JsonConvert.DeserializeObject<SolfResponse<solf>>(content).Data;
            }

            private class SolfResponse<T>
            {
                public List<T> Data { get; set; }
            }


        }
        public solfh()
		{
			InitializeComponent();
			// Not awaited, so the constructor returns before the list is filled.
			FillListView();
		}

        private async Task FillListView()
        {
            try
            {
                var solfList = await SolfApi.GetSolfAsync();
                solfhCollectionView.ItemsSource = solfList;
            }
            catch (Exception ex)
            {
                await DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }

        private async void r2_Refreshing(object sender, EventArgs e)
        {
            try
            {
                r2.IsRefreshing = true;
                await FillListView();
                // FillListView catches fetch errors itself, so a failed reload still reaches this
                // line and clears the spinner.
                r2.IsRefreshing = false;
            }
            catch (Exception ex)
            {
                DisplayAlert("error", ex.Message.ToString(), "ok");
            }
        }
    }
}
