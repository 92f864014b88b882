using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Markup;

using RenmeNia.Util.Public;
using RenmeNia.Nls;
using RenmeNia.Util.Document;
using RenmeNia.Core.Logging;

namespace RenmeNia.Windows.Controls.RichText
{
	public class RichTextBase : RichTextBox
	{
		static Tracer _tracer;

		static protected Tracer RTTracer
		{
			get { return _tracer ?? (_tracer = Tracer.Get("RichText")); }
		}

		public event EventHandler IsChangedChanged;

		bool _isChanged;

		/// <summary>
		/// IsChanged property notifies if rtb document has been changed.
		/// </summary>
		public Boolean IsChanged
		{
			get { return _isChanged; }
			set
			{
				bool isChangedOld = _isChanged;
				_isChanged = value;
				if (isChangedOld != value)
				{
					if (IsChangedChanged != null)
						IsChangedChanged(this, null);
				}
			}
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			IsChanged = true;

			base.OnTextChanged(e);
		}

		/// <summary>
		/// GetText() retrieves XAML formatted text from rtb document, repaired with FlowDocXML.Repair.
		/// </summary>
		public virtual string GetText()
		{
			var result = FlowDocUtils.GetXMLDescription(Document);
			return FlowDocXML.Repair(result, true);
		}

		public virtual string GetPlainText(bool trimNewlines = true)
		{
			return new RichTextPropertyGetter(Document).GetPlainText(trimNewlines);
		}
	
		/// <summary>
		/// Virtual method to allow own derivation of FlowDocument-derived documents
		/// </summary>
		protected virtual void SetDocument(FlowDocument doc)
		{
			this.Document = doc;
		}

		/// <summary>
		/// SetFlowText loads an rtb document from the provided string.
		/// If no viable XAML content is provided, a totally plain document is created from the input string.
		/// SetFlowText repairs content with FlowDocXML.Repair before loading.
		/// </summary>
		protected void SetFlowText(string s)
		{
			try
			{
				s = FlowDocXML.Repair(s, false);
				var doc = (FlowDocument)XamlReader.Parse(s);
				SetDocument(doc);
			}
			catch (Exception ex)
			{
				SetRawText(NlsWin.SpecParseError + System.Environment.NewLine + System.Environment.NewLine +
							ex.Message + System.Environment.NewLine + System.Environment.NewLine + s);
			}
		}

		/// <summary>
		/// SetRawText is called to parse raw plain text into FlowDocument with single run inside containing the raw text.
		/// </summary>
		protected void SetRawText(string s)
		{
			var doc = new FlowDocument();
			var p = new Paragraph();
			var r = new Run(s ?? "");

			p.Inlines.Add(r);
			doc.Blocks.Add(p);
			SetDocument(doc);
		}

	}

}
