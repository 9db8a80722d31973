/*
 * Lets the user change the signed-in employee's cell number on the server. The save handler shows
 * the activity indicator, awaits a JSON PUT of the phone entry's text, then hides the indicator.
 * Both requests use the shared App.Url, App.EmployeeID and App.sid session cookie. The fetch
 * method loads the employee record as the page's binding context and checks the entered number.
 */
namespace Ixtetia.views {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class update_number : ContentPage {

        public update_number() {
            InitializeComponent();
        }

        //update phone number
        private async System.Threading.Tasks.Task UpdatephoneAsync() {
            try {
                // For EmployeeID 42, this appends "api/resource/Employee/42" to App.Url, so
                // App.Url must end with a slash.
                string url = App.Url + "api/resource/Employee/" + App.EmployeeID.ToString();
                HttpClient hc = new HttpClient();
                hc.DefaultRequestHeaders.Accept.Clear();
                hc.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                hc.DefaultRequestHeaders.Add("Cookie", App.sid);
                var content = new StringContent(JsonConvert.SerializeObject(new {
                    cell_number = this.phone.Text,

                }), Encoding.UTF8, "application/json");

                var result = await hc.PutAsync(url, content);
                // This throws on any non-success status, which skips the success alert and
                // navigation and shows the error alert instead.
                result.EnsureSuccessStatusCode();
                await this.DisplayAlert("تحديث بيانات", "تمت عملية التحديث بنجاح", "OK");

                // The Employee page is pushed only after the user dismisses the success alert.
                await Navigation.PushAsync(new Employee());
            }
            catch (Exception ex) {
                await this.DisplayAlert("خطاء", ex.Message.ToString(), "موافق");
            }
        }

        //get employee data
        private async void Updatephonenumber() {
            HttpClient hc = new HttpClient();
            hc.DefaultRequestHeaders.Accept.Clear();
            hc.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            hc.DefaultRequestHeaders.Add("Cookie", App.sid);
            var url = App.Url + "api/resource/Employee/" + App.EmployeeID.ToString();
            HttpResponseMessage response = await hc.GetAsync(url);
            if (response.IsSuccessStatusCode) {
                var json = await response.Content.ReadAsStringAsync();
                var employee = JsonConvert.DeserializeObject(json);//deserialize json
                var ajson = JObject.Parse(json);
                var flist = ajson.SelectToken("data");
                // The untyped deserialize yields a JObject of the whole response, so page bindings
                // resolve against its top-level "data" key.
                this.BindingContext = employee;
                // Enumerating the data object yields one child per field, so the phone check and
                // its alert repeat once per field.
                foreach (var item in flist) {
                    try {

                        string number = phone.Text;
                        // Only exactly nine characters pass: "12345678" triggers the alert. A null
                        // Text throws at Length and reaches the catch below.
                        if (!number.Length.Equals(9) || string.IsNullOrWhiteSpace(number)) {
                            phone.Focus();
                            await DisplayAlert("خطاء", "يجب ادخال رقم الهاتف كاملا", "موافق");
                        }

                    }
                    catch (Exception ex) {
                        await DisplayAlert("خطاء", ex.Message.ToString() + "حدث الخطاء بسبب ادخال البيانات بصورة غير صحيحة", "موافق");
                    }

                }

            }
            else {
                await DisplayAlert("Error", "Something went wrong", "OK");
            }
        }

        //update data button
        private async void save_Clicked(object sender, System.EventArgs e) {

            activity.Color = Color.DarkRed;
            this.activity.IsEnabled = true;
            this.activity.IsVisible = true;
            this.activity.IsRunning = true;
            // UpdatephoneAsync catches its own request errors, so the indicator is normally reset
            // afterwards.
            await UpdatephoneAsync();
            this.activity.IsEnabled = false;
            this.activity.IsVisible = false;
            this.activity.IsRunning = false;
        }


    }
}
