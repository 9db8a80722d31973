/*
 * Starts the app: registers the DevExpress control libraries, forces the light theme, marks the
 * first launch in the persisted property store and opens a LoginPage inside a NavigationPage. The
 * static properties hold session values that any page can read and write through App.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ixtetia.Views;

namespace Ixtetia
{
    public partial class App : Application
    {
        /// <summary>
        /// These start as null (nu_gu as 0) until other code assigns them.
        /// </summary>
        public static String UserName { get; set; }
        public static String Imei { get; set; }
        public static String EmpName { get; set; }
        public static String EmployeeID { get; set; }
        public static int nu_gu { get; set; }
        public static String sid { get; set; }

        /// <summary>The company's Frappe server: every request of the app is built on it.</summary>
        public static Uri Url { get; set; } = new Uri("http://203.0.113.10/");

        public App()
        {

            // The DevExpress Initializer calls run before any page is built, so the controls are
            // registered before a page uses them.
            DevExpress.XamarinForms.Charts.Initializer.Init();

            DevExpress.XamarinForms.CollectionView.Initializer.Init();

            DevExpress.XamarinForms.DataGrid.Initializer.Init();

            DevExpress.XamarinForms.Editors.Initializer.Init();

            DevExpress.XamarinForms.Navigation.Initializer.Init();

            DevExpress.XamarinForms.DataForm.Initializer.Init();

            DevExpress.XamarinForms.Popup.Initializer.Init();

            Current.UserAppTheme = OSAppTheme.Light;
            // Both branches open the same LoginPage; the first launch differs only by storing "id"
            // = 2.
            if (Application.Current.Properties.ContainsKey("id"))
            {
                MainPage = new NavigationPage(new LoginPage());
            }
            else
            {
                Application.Current.Properties["id"] = 2;
                MainPage = new NavigationPage(new LoginPage());
            }

            // Loads this class's XAML part, after MainPage has been set.
            InitializeComponent();
        }
    }
}
