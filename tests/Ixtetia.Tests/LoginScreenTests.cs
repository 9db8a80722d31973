/*
 * Checks the login screen, its two link buttons, and how login answers a wrong password, an
 * unreachable server and a missing network, each through the text the Phone prints.
 */
using System;
using Xunit;

namespace Ixtetia.Tests
{
    public class LoginScreenTests : PhoneTest
    {
        [Fact]
        public void StartShowsTheLoginScreen()
        {
            // An empty command runs nothing and only prints the screen shown at start.
            var screen = phone.Run("");
            Assert.Contains("=== LoginPage: تسجيل الدخول", screen);
            Assert.Contains("nu_gu: ", screen);
            Assert.Contains("Password: ", screen);
            Assert.Contains("[دخول]", screen);
        }

        [Fact]
        public void ContactButtonShowsThePhoneNumbers()
        {
            var screen = phone.Run("tap للتواصل والاستفسار");
            Assert.Contains("=== Contactinfo", screen);
            Assert.Contains("TEL: +000-0-000 000 / 000", screen);
            Assert.Contains("HOTLINE: 000 0 000", screen);
        }

        [Fact]
        public void WebsiteButtonOpensTheWebsite()
        {
            var screen = phone.Run("tap زيارة الموقع الالكتروني");
            Assert.Contains("=== Webpage", screen);
            Assert.Contains("web: https://company.example", screen);
        }

        [Fact]
        public void WrongPasswordAndUnreachableServerAreReportedAndTheRightOneOpensTheMainPage()
        {
            // Guard 1002's password given for the default guard 1001 must be refused and leave the
            // login page open.
            var screen = LogIn(password: "Guard@1002");
            Assert.Contains("alert: تنبية | بيانات الدخول غير صحيحة", screen);
            Assert.Contains("=== LoginPage", screen);

            // App.Url is saved and put back so that the last login in this test reaches the test
            // server again.
            var server = App.Url;
            App.Url = new Uri("http://127.0.0.1:9/");
            screen = LogIn();
            Assert.Contains("alert: خطاء | ", screen);
            Assert.Contains("=== LoginPage", screen);
            // After the failed request, the busy marker must be gone from the screen.
            Assert.DoesNotContain("(busy)", screen);
            App.Url = server;

            screen = LogIn();
            Assert.Contains("=== ContentPage: الرئيسية", screen);
            Assert.Contains("tabs: *الرئيسية* | اعدادات | مساعدة", screen);
            Assert.Contains("[بيانات الحارس]", screen);
        }

        [Fact]
        public void WithoutInternetNoRequestIsSent()
        {
            Environment.SetEnvironmentVariable("IXTETIA_NETWORK", "none");
            // Nothing listens here: a request sent would crash the login handler.
            App.Url = new Uri("http://127.0.0.1:9/");
            var screen = LogIn();
            Assert.Contains("alert: لا يوجد اتصال بالانترنت | تاكد من اتصالك بالانترنت", screen);
            Assert.Contains("=== LoginPage", screen);
        }
    }
}
