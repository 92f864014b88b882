/*
 * Filter handler that filters nothing: both interface checks return false for any node and Reset
 * does nothing, so it can be passed wherever a filter handler is required.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
	public class TreeGridFilterNullHandler : ITreeGridFilterHandler {
		
		#region Instance
		private static TreeGridFilterNullHandler _Instance;
		public static TreeGridFilterNullHandler Instance {
			get {
				// The object is created on the first read of Instance, and every later read
				// returns that same object.
				if (_Instance == null) {
					_Instance = new TreeGridFilterNullHandler();
				}
				
				return _Instance;
			}
		}
		#endregion
		
		#region Interface Implementation
		bool ITreeGridFilterHandler.IsNodeFiltered(ITreeGridNode node) {
			return false;
		}
		
		bool ITreeGridFilterHandler.IsThisNodeFiltered(ITreeGridNode node) {
			return false;
		}
		
		public void Reset() {
		}
		#endregion
	}
}
