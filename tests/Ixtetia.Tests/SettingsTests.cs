/*
 * Tests the settings and help tabs after login: a password change stored on the server, a refused
 * password, the help tab, and logging out.
 */
using PhoneHost;
using Xunit;

namespace Ixtetia.Tests
{
    public class SettingsTests : PhoneTest
    {
        [Fact]
        public void NewPasswordIsTakenAtTheNextLogin()
        {
            LogIn();
            phone.Run("tap اعدادات");
            phone.Run("type passtext Night#Watch7");
            Assert.Contains("alert: تحديث بيانات | تمت عملية التحديث بنجاح", phone.Run("tap حفظ"));

            // A second Phone logs in from scratch against the same server, which shows the new
            // password was stored there. The old password fails and the new one opens the home
            // page.
            var again = new Phone();
            again.Run("type nu_gu 1001");
            again.Run("type Password Guard@1001");
            Assert.Contains("بيانات الدخول غير صحيحة", again.Run("tap دخول"));
            again.Run("type Password Night#Watch7");
            Assert.Contains("=== ContentPage: الرئيسية", again.Run("tap دخول"));
        }

        [Fact]
        public void PasswordWithoutASymbolIsRefused()
        {
            LogIn();
            phone.Run("tap اعدادات");
            phone.Run("type passtext NightWatch7");
            // NightWatch7 differs from the accepted Night#Watch7 only by the symbol, and must be
            // refused.
            Assert.Contains("alert: خطاء | لم يتم تحديث كلمة المرور", phone.Run("tap حفظ"));
        }

        [Fact]
        public void HelpTabShowsTheHelpPage()
        {
            LogIn();
            var screen = phone.Run("tap مساعدة");
            Assert.Contains("=== help_page", screen);
            Assert.Contains("tabs: الرئيسية | اعدادات | *مساعدة*", screen);
        }

        [Fact]
        public void LogOutClosesTheApp()
        {
            LogIn();
            phone.Run("tap اعدادات");
            Assert.Contains("the app has closed", phone.Run("tap تسجيل الخروج"));
            // Ended is what stops the input loop of the console host.
            Assert.True(phone.Ended);
        }
    }
}
