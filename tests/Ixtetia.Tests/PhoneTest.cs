using System;
using System.Linq;
using FrappeServer;
using Ixtetia;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using PhoneHost;
using Xunit;

// Xamarin.Forms keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixtetia.Tests
{
    /// <summary>A phone running the app against a server stand-in of its own, loaded from data.json.</summary>
    public abstract class PhoneTest : IDisposable
    {
        readonly WebApplication server = Frappe.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
        protected readonly Phone phone;

        protected PhoneTest()
        {
            server.Start();
            phone = new Phone();
            App.Url = new Uri(server.Urls.First() + "/");
        }

        /// <summary>Logs in at the login screen; returns what the phone printed.</summary>
        protected string LogIn(string guard = "1001", string password = "Guard@1001")
        {
            phone.Run("type nu_gu " + guard);
            phone.Run("type Password " + password);
            return phone.Run("tap دخول");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("IXTETIA_NETWORK", null);
            Environment.SetEnvironmentVariable("IXTETIA_CAMERA_PHOTO", null);
            server.StopAsync().Wait();
        }
    }
}
