/*
 * Shows two texts side by side, plus a combined view below them. The input is either plain
 * strings, which are handed to the child text controls, or ready-made FlowDocuments. The last
 * inputs are cached so that RefreshText can rebuild every view after the direction flag changes.
 * SetText, SetDirectionRightToLeft and the direction button all end by calling RefreshText.
 * IsSummary and IsDirectionButton show or collapse parts of the layout.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;

namespace RenmeNia.Windows.Controls.DiffText
{
	public partial class DiffTextGroup
	{
		#region Summary
		public bool IsSummary
		{
			get
			{
				return this._isSummary;
			}
			set
			{
				if (this._isSummary != value)
				{
					this._isSummary = value;
					this.uxSummaryPanel.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
					// When collapsed, both row heights are 0, so the summary and the splitter take
					// no space. When shown, the summary row gets a star share and the splitter row
					// gets auto height.
					this.uxSummaryRowDef.Height = value ? new System.Windows.GridLength(1, System.Windows.GridUnitType.Star) : new System.Windows.GridLength(0);
					this.uxSplitter.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
					this.uxSplitterRowDef.Height = value ? new System.Windows.GridLength(1, System.Windows.GridUnitType.Auto) : new System.Windows.GridLength(0);
				}
			}
		}
		/// <summary>
		/// Writing this field directly skips the visibility and row-height changes made in
		/// IsSummary.
		/// </summary>
		public bool _isSummary = true;

		public bool IsDirectionButton
		{
			get
			{
				return this._isDirectionButton;
			}
			set
			{
				this._isDirectionButton = value;
				this.uxDirectionButton.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			}
		}
		private bool _isDirectionButton = true;

		#endregion

		private bool _isLeftOlder = true;

		private string _lastLText;
		private string _lastRText;
		private FlowDocument _lastLFlow;
		private FlowDocument _lastRFlow;
		private bool _isFlowText;

		public DiffTextGroup()
		{
			this.InitializeComponent();
		}

		public void SetText(string lText, string rText)
		{
			this._lastLText = lText;
			this._lastRText = rText;
			this._isFlowText = false;
			this.RefreshText();
		}

		public void SetText(FlowDocument lText, FlowDocument rText)
		{
			this._lastLFlow = lText;
			this._lastRFlow = rText;
			this._isFlowText = true;
			this.RefreshText();
		}

		/// <summary>
		/// The argument goes straight into _isLeftOlder, where true means the left side is older.
		/// Unlike the button handler, this does not swap the button image.
		/// </summary>
		public void SetDirectionRightToLeft(bool state)
		{
			this._isLeftOlder = state;
			this.RefreshText();
		}

		internal void RefreshText()
		{
			// In flow mode both sides are shown as given, and the combined view is replaced with
			// an empty document.
			if (this._isFlowText)
			{
				this.uxLeftText.Document = this._lastLFlow;
				this.uxRightText.Document = this._lastRFlow;
				this.uxText.Document = new FlowDocument();
			}
			else
			{
				// In string mode every child receives both texts, each with a different flag pair.
				// Only the combined view receives the direction flag.
				this.uxLeftText.SetText(this._lastLText, this._lastRText, true, false);
				this.uxRightText.SetText(this._lastLText, this._lastRText, false, true);
				this.uxText.SetText(this._lastLText, this._lastRText, true, true, this._isLeftOlder);
			}
		}

		private void UxDirectionButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
		{
			this._isLeftOlder = !this._isLeftOlder;
			// The icon follows the new state, and the cached texts are then redrawn in the new
			// direction.
			this.uxDirectionButton.Content = this._isLeftOlder
				? new Image {Source = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/DiffText/Images/right_newer.png", UriKind.Absolute))}
				: new Image {Source = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Controls/DiffText/Images/left_newer.png", UriKind.Absolute))};

			this.RefreshText();
		}
	}
}
