#pragma warning disable 1591

namespace App.Droid {
	
	
	/// <summary>
	///  Pairings between Android and C#/.NET symbols generated for the project.
	///  </summary>
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
