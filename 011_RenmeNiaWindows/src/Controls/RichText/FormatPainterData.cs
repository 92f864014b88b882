/*
 * Tracks a format painter: whether it is active, the FormatState it carries and whether it is
 * pinned. Activate stores a format and raises the activate callback, and Deactivate drops the
 * format and raises the deactivate callback. Pin only sets the flag, and both Activate and
 * Deactivate reset it to false.
 */
namespace RenmeNia.Windows.Controls.RichText {
	//------------------------------------------------------------------------
	//------------------------------------------------------------------------
	public class FormatPainterData {
		System.Action _activateAction;
		System.Action _deactivateAction;
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public FormatPainterData(System.Action activateAction, System.Action deactivateAction) {
			_activateAction = activateAction;
			_deactivateAction = deactivateAction;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal bool IsActive {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal FormatState Format {
			get {
				return _Format;
			}
			private set {
				_Format = value;
			}
		}
		FormatState _Format;
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal bool Pinned {
			get;
			private set;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		public FormatPainterData() {
			IsActive = false;
			Format = null;
			Pinned = false;
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal void Activate(ExtRichText edit, FormatState format) {
			IsActive = true;
			Format = format;
			Pinned = false;
			// The callback runs after the state is updated, so anything it triggers already sees
			// IsActive and the new Format.
			_activateAction();
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal void Deactivate(ExtRichText edit) {
			IsActive = false;
			Format = null;
			Pinned = false;
			// Runs after Format is cleared and IsActive is false.
			_deactivateAction();
		}
		//---------------------------------------------------------->
		//---------------------------------------------------------->
		internal void Pin() {
			Pinned = true;
		}
		
	}
}
