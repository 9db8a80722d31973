using System;
using System.Net.Http;
using System.Text;
using Xunit;
using Xamarin.Forms;

namespace Ixtetia.Tests
{
    public class HomeTests : PhoneTest
    {
        [Fact]
        public void TilesFollowTheScreen()
        {
            // The stand-in display: 1080 x 2340 px at density 3, so 360 x 780 units.
            var home = new views.MainPage();
            foreach (var row in new[] { "row0", "row1", "row2", "row3", "row4" })
            {
                var tile = home.FindByName<Frame>(row);
                Assert.Equal(270, tile.WidthRequest);
                Assert.Equal(111, tile.HeightRequest);
            }
        }

        [Fact]
        public void GuardDataShowsTheGuardsOwnRecord()
        {
            LogIn();
            var screen = phone.Run("tap بيانات الحارس");
            // The Employee page must hold guard 1001's own fields and no name of another guard in
            // the data.
            Assert.Contains("=== Employee: صالح أحمد علي الحميري", screen);
            Assert.Contains("nu_gu: 1001", screen);
            Assert.Contains("phone: 771234567", screen);
            Assert.Contains("mother_name: فاطمة حسن", screen);
            Assert.DoesNotContain("ناصر", screen);

            // Empties nu_appoin on the server directly, using the app's own session cookie. This
            // checks that reopening the page fetches the record anew rather than reusing the first
            // result.
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Cookie", App.sid);
                var emptied = new StringContent("{\"nu_appoin\": \"\"}", Encoding.UTF8, "application/json");
                client.PutAsync(App.Url + "api/resource/Employee/" + App.EmployeeID, emptied).Result.EnsureSuccessStatusCode();
            }
            // back returns to the home page, so the tile can be tapped again.
            phone.Run("back");
            screen = phone.Run("tap بيانات الحارس");
            // The nu_gu row now prints empty, so it is filled from nu_appoin. Removing \r lets the
            // newline match whichever line ending the printer uses. An emptied field must not
            // raise an alert.
            Assert.Contains("nu_gu: \n", screen.Replace("\r", ""));
            Assert.Contains("phone: 771234567", screen);
            Assert.DoesNotContain("alert:", screen);

            phone.Run("back");
            // Nothing listens on port 9, so the request fails, and the page must report that in an
            // alert instead of opening.
            App.Url = new Uri("http://127.0.0.1:9/");
            Assert.Contains("alert: خطاء | ", phone.Run("tap بيانات الحارس"));
        }

        [Fact]
        public void GrievancesListTheGuardsOwnNewestFirstAndShowTheSelectedOnesResult()
        {
            LogIn();
            var screen = phone.Run("tap التضلمات");
            Assert.Contains("=== main_tathlomat", screen);
            // Newest first: the later grievance must print above the older one. The three texts
            // checked next must be filtered out of this guard's list.
            Assert.True(screen.IndexOf("رفض طلب اجازة سنوية") < screen.IndexOf("تأخر صرف راتب شهر سبتمبر"));
            Assert.DoesNotContain("طلب نقل الى موقع اخر", screen);
            Assert.DoesNotContain("زيادة ساعات المناوبة", screen);
            Assert.DoesNotContain("تم صرف الراتب كاملا", screen);

            // Tapping a row by its type opens its result text, which the list itself does not
            // print.
            Assert.Contains("تم صرف الراتب كاملا", phone.Run("tap الراتب"));

            // An expired cookie makes the refreshed request fail, and the list must answer with an
            // error alert.
            App.sid = "sid=expired";
            Assert.Contains("alert: error | ", phone.Run("refresh"));
        }

        [Fact]
        public void NewGrievanceIsSentAndShownAfterRefresh()
        {
            LogIn();
            phone.Run("tap التضلمات");
            phone.Run("tap تقديم تظلم");
            phone.Run("type Tathlom_type السكن");
            var screen = phone.Run("tap ارسال");
            // Sending with only a type chosen is refused with an alert, and the form stays open.
            Assert.Contains("alert: خطاء | يجب ادخال تفاصيل التظلم", screen);
            Assert.Contains("=== New_tathlomat", screen);

            phone.Run("type tathlom_details طلب سكن قريب من الموقع");
            screen = phone.Run("tap ارسال");
            Assert.Contains("alert: تقديم تظلم | تم ارسال التظلم بنجاح", screen);
            Assert.Contains("=== main_tathlomat", screen);

            screen = phone.Run("refresh");
            // CountOf catches the new grievance being listed twice after refresh. The grievance
            // must also come above the older one.
            Assert.Equal(1, CountOf(screen, "طلب سكن قريب من الموقع"));
            Assert.True(screen.IndexOf("طلب سكن قريب من الموقع") < screen.IndexOf("رفض طلب اجازة سنوية"));
        }

        [Fact]
        public void LoansLeaveTheCancelledOneOut()
        {
            LogIn();
            var screen = phone.Run("tap بيانات السلف");
            Assert.Contains("=== solfh", screen);
            Assert.Contains("SOL-0001", screen);
            Assert.Contains("30000", screen);
            // SOL-0002 and SOL-0004 must be left out, while SOL-0001 shows with its 30000 amount.
            Assert.DoesNotContain("SOL-0002", screen);
            Assert.DoesNotContain("SOL-0004", screen);

            App.sid = "sid=expired";
            Assert.Contains("alert: error | ", phone.Run("refresh"));
        }

        [Fact]
        public void ViolationsAreTheGuardsOwn()
        {
            LogIn();
            var screen = phone.Run("tap المخالفات");
            Assert.Contains("=== Mokhalfat", screen);
            Assert.Contains("تأخر ساعة عن المناوبة الصباحية", screen);
            Assert.Contains("بدون الزي الرسمي في الموقع", screen);
            Assert.DoesNotContain("غياب بدون اذن", screen);

            App.sid = "sid=expired";
            Assert.Contains("alert: error | ", phone.Run("refresh"));
        }

        [Fact]
        public void MonthlySummariesAreTheGuardsOwn()
        {
            LogIn();
            var screen = phone.Run("tap الخلاصات الشهرية");
            Assert.Contains("=== monthly", screen);
            // The 29-day summary must print above the 30-day one.
            Assert.True(screen.IndexOf("29 يوم دوام") < screen.IndexOf("30 يوم دوام"));
            Assert.DoesNotContain("موقع الميناء", screen);

            App.sid = "sid=expired";
            Assert.Contains("alert: error | ", phone.Run("refresh"));
        }

        /// <summary>
        /// Counts occurrences by splitting. For example, "a-b-c" split on "-" gives three parts, so
        /// two. Text without the part gives one part, so zero.
        /// </summary>
        static int CountOf(string text, string part) => text.Split(part).Length - 1;
    }
}
