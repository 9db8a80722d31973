/*
 * Fetches employee records as JSON from the server's Employee resource, using the session cookie
 * held in App.sid, and shows one record's fields in the page's labels. GetEmployeeInfo runs once
 * from the constructor and again each time Btc_Clicked fires. It also writes the employee's id,
 * name and number into static fields on App for other code to read.
 */
using System;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ixtetia.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Employee : ContentPage
    {
        public Employee()
        {
            InitializeComponent();
            // GetEmployeeInfo is async void and not awaited, so the constructor returns before the
            // request finishes and the labels fill in later.
            GetEmployeeInfo();
        }
        async void GetEmployeeInfo()
        {
            try
            {
                var hc = new System.Net.Http.HttpClient();
                hc.DefaultRequestHeaders.Accept.Clear();
                hc.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                hc.DefaultRequestHeaders.Add("Cookie", App.sid);
                // fields=["*"] asks for every field of each record rather than a default subset.
                var response = await hc.GetAsync(App.Url + "api/resource/Employee?fields=[\"*\"]");
                if (response.IsSuccessStatusCode)
                {
                    var responseResult = await response.Content.ReadAsStringAsync();
                    var tempObj = JsonConvert.DeserializeObject(responseResult);
                    var tmp = JObject.Parse(responseResult);
                    var result_objects = tmp.SelectToken("data");
                    // BindingContext gets the whole deserialized response, not a single record.
                    BindingContext = tempObj;
                    // Each record overwrites the same labels and App fields, so with several
                    // records the last one in "data" is what remains; with none, nothing changes.
                    foreach (var param in result_objects)
                    {
                        nu_gu.Text = param["nu_appoin"].ToString();
                        full_name.Text = param["employee_name"].ToString();
                        phone.Text = param["cell_number"].ToString();
                        status.Text = param["marital_status"].ToString();
                        mother_name.Text = param["na_mother"].ToString();
                        birthdate.Text = param["date_of_birth"].ToString();
                        ID_card.Text = param["passport_number"].ToString();
                        App.EmployeeID = param["name"].ToString();
                        App.EmpName = param["employee_name"].ToString();
                        // A value that is not an integer, such as "A12", sets App.nu_gu to 0.
                        App.nu_gu = int.TryParse(param["nu_appoin"].ToString(), out var number) ? number : 0;
                        Title = param["employee_name"].ToString();
                    }
                }
                else
                {
                    await DisplayAlert("Error", "Something went wrong", "OK");
                }
            }
            catch (Exception ex)
            {
                // Network failures and a key missing from a record (its null token's ToString
                // throws) both end here, with the exception message shown.
                await DisplayAlert("خطاء", ex.Message.ToString(), "موافق");
            }
        }

        void Btc_Clicked(System.Object sender, System.EventArgs e)
        {
            GetEmployeeInfo();
        }
        private class employees
        {
            public string Email { get; set; }
        }
    }
}
