/*
 * Plain data classes describe a three-level hierarchy: a department holds its shifts, and each
 * shift holds its employees, both in ObservableCollection so that a bound list sees items added or
 * removed. MainPage's part here adds no members.
 */
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Newtonsoft.Json;
using Ixtetia.views;
using Newtonsoft.Json.Linq;
using DevExpress.XamarinForms.CollectionView;
using Ixtetia.Model;

namespace Ixtetia
{
    /// <summary>
    /// Only the department level derives from PropertyChange; ShiftModel and EmployeeModel have no
    /// base class.
    /// </summary>
    public class DepartmentModel :PropertyChange
    {
        public string Name { get; set; }
        public int ExpandedOrderIndex { get; set; }
        public ObservableCollection<ShiftModel> DepartmentShifts { get; set; }
    }

    public class ShiftModel
    {
        public int ExpandedOrderIndex { get; set; }
        public string Name { get; set; }
        public string LocationName { get; set; }
        public string WorkTime { get; set; }
        public ObservableCollection<EmployeeModel> Employees { get; set; }
    }

    public class EmployeeModel
    {
        public string Avatar { get; set; }
        public string FullName { get; set; }
        public string Position { get; set; }
    }

    public partial class MainPage
    {
    
    }
}
