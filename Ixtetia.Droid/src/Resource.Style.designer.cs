#pragma warning disable 1591

namespace Ixtetia.Droid {
	
	
	/// <summary>
	///  Auto-generated class, do not edit.
	/// </summary>
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
