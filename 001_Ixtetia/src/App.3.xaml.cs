using System;

using Xamarin.Forms;

namespace Ixtetia
{
    public partial class App : Application
    {
        public static String sid;
        public static Double gpsLat;
        public static Double gpsLong;

        public App ()
        {
            InitializeComponent();
            DataGridModule.DxSerialization.Register();
            MainPage = new loarding();
        }

        protected override void OnStart ()
        {
            // Handle when your app starts
        }

        protected override void OnSleep ()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume ()
        {
            // Handle when your app resumes
        }
    }
}
