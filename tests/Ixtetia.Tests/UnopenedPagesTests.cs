/*
 * Pushes pages that no tap reaches straight onto the shown page's Navigation, then drives them
 * with Phone commands. The tests cover the camera and About pages, the contact card, the
 * phone-number form and the grievance grid. The camera result comes from the IXTETIA_CAMERA_PHOTO
 * variable, which Dispose clears.
 */
using System;
using System.IO;
using Ixtetia.views;
using Xamarin.Forms;
using Xunit;

namespace Ixtetia.Tests
{
    /// <summary>Pages that no screen opens, pushed as the app pushes its pages.</summary>
    public class UnopenedPagesTests : PhoneTest
    {
        [Fact]
        public void RegisterTakesAPhotoAndOkOpensAbout()
        {
            phone.Shown.Navigation.PushAsync(new Register());
            Assert.Contains("image PhotoImage: none", phone.Run("tap التقاط صوره"));

            // A 1234-byte temp file stands in for the photo, and the image reports its size. The
            // file is deleted at the end of the test.
            var photo = Path.GetTempFileName();
            File.WriteAllBytes(photo, new byte[1234]);
            Environment.SetEnvironmentVariable("IXTETIA_CAMERA_PHOTO", photo);
            Assert.Contains("image PhotoImage: photo of 1234 bytes", phone.Run("tap التقاط صوره"));

            var screen = phone.Run("tap ok");
            Assert.Contains("=== ContentPage: Page 1", screen);
            Assert.Contains("الرائدون في خدمات الأمن والسلامة في اليمن", screen);
            Assert.Contains("=== ContentPage: Page 2", phone.Run("tap Page 2"));
            File.Delete(photo);
        }

        [Fact]
        public void ContactUsShowsItsCardAndMap()
        {
            phone.Shown.Navigation.PushAsync(new ContactUs());
            var screen = phone.Run("");
            Assert.Contains("الشكاوي والمقترحات", screen);
            Assert.Contains("FAX: +000-0-000 001", screen);
            Assert.Contains("web: https://maps.example/head-office", screen);
        }

        [Fact]
        public void NewPhoneNumberIsSaved()
        {
            LogIn();
            // The Employee page is opened first, so that after saving the phone returns to it and
            // shows the new number.
            phone.Run("tap بيانات الحارس");
            phone.Shown.Navigation.PushAsync(new update_number());
            phone.Run("type phone 777000111");
            var screen = phone.Run("tap حفظ");
            Assert.Contains("alert: تحديث بيانات | تمت عملية التحديث بنجاح", screen);
            Assert.Contains("=== Employee", screen);
            Assert.Contains("phone: 777000111", screen);

            phone.Shown.Navigation.PushAsync(new update_number());
            // With an expired session, the save must fail with an alert, keep the form open and
            // not report success.
            App.sid = "sid=expired";
            phone.Run("type phone 777000222");
            screen = phone.Run("tap حفظ");
            Assert.Contains("alert: خطاء | ", screen);
            Assert.DoesNotContain("تمت عملية التحديث بنجاح", screen);
            Assert.Contains("=== update_number", screen);
        }

        [Fact]
        public void GrievanceGridShowsRowDetails()
        {
            LogIn();
            // This push goes through Device.BeginInvokeOnMainThread, and the empty Run then prints
            // the grid it opened.
            Device.BeginInvokeOnMainThread(() => phone.Shown.Navigation.PushAsync(new Tathlomat()));
            var screen = phone.Run("");
            Assert.Contains("نوع التظلم", screen);
            Assert.Contains("الاجازات", screen);
            Assert.DoesNotContain("المناوبات", screen);
            // Tapping a row shows its details in an alert with one button.
            Assert.Contains("alert: تفاصيل التظلمات | تم صرف الراتب كاملا 1 | [موافق]", phone.Run("tap الراتب"));

            App.sid = "sid=expired";
            Device.BeginInvokeOnMainThread(() => phone.Shown.Navigation.PushAsync(new Tathlomat()));
            Assert.Contains("alert: error | ", phone.Run(""));
        }
    }
}
