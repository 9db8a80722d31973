using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Ixtetia.Model
{
    /// <summary>
    /// Base of the models that tell their bindings when a property changes.
    /// </summary>
    public class PropertyChange : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
