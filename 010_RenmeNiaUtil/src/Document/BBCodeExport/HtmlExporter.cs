/*
 * Walks a FlowDocument and turns it into markup by calling the hooks of a MarkupCoder.
 * HtmlExporter supplies an HtmlCoder and wraps the result in an html element. MarkupExporter
 * builds the document from FlowDocument XAML or from raw text. ParseBlocks and ParseInlines then
 * recurse through lists, sections, tables, paragraphs, spans and anchored blocks, issuing begin
 * and end calls in pairs. A paragraph with no visible content becomes a single
 * HandleEmptyParagraph call. Convert stores the model in FrameworkAccess.InoModel, which
 * ParseInlines reads when it names the attachment behind an empty hyperlink.
 */
using RenmeNia.Util.FrameworkWrapper;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace RenmeNia.Util.Document.BBCodeExport {
	public class HtmlExporter : MarkupExporter {
		public static string Convert(API.srv.Model mdl, string s, string ffName, string fsize72) {
			// The model is stored in static state before the exporter is built.
			FrameworkAccess.InoModel = mdl;
			var exp = new HtmlExporter(s, ffName, fsize72);
			return exp.GetHtml();
		}

		public string GetHtml(bool debug = false) {
			var sb = new StringBuilder();
			var coder = new HtmlCoder(sb);
			coder.IsDebug = debug;
			ParseBlocks(coder, _doc.Blocks);
			return "<html>" + sb.ToString() + "</html>";
		}

		public HtmlExporter(FlowDocument doc) : base(doc) {
		}

		public HtmlExporter(string s, string ffName, string fsize72) : base(s, ffName, fsize72) {
		}
	}
	/// <summary>
	/// Base class for output formats. Every hook does nothing, so a subclass overrides only the
	/// elements it writes.
	/// </summary>
	internal abstract class MarkupCoder {
		protected readonly StringBuilder _sb;
		internal MarkupCoder(StringBuilder sb) {
			_sb = sb;
		}

		internal virtual void HandleParagraph(Paragraph p, bool isBegin) { }
		internal virtual void HandleEmptyParagraph() { }
		internal virtual void HandleList(List l, bool isBegin) { }
		internal virtual void HandleListItem(ListItem li, bool isBegin) { }
		internal virtual void HandleTable(bool isBegin) { }
		internal virtual void HandleTableRow(bool isHeader, bool isBegin) { }
		internal virtual void HandleTableCell(TableCell tc, string width, bool isBegin) { }
		internal virtual string HandleHyperlink(Hyperlink hl, bool isBegin, string uuid) { return null; }
		internal virtual void HandleLineBreak(bool isLastInline) { }
		internal virtual void HandleImage(System.Windows.Controls.Image img) { }
		internal virtual void HandleText(string text) { }

		internal void HandleRun(Run r) {
			// Splits run text on '\n' and emits a line break between pieces. For example, "a\nb"
			// gives run "a", a line break, then run "b". A trailing '\n' yields a final empty
			// piece.
			var lines = r.Text.Split('\n');
			for (var i = 0; i < lines.Length; i++) {
				HandleRun(r, lines[i]);
				if (i < lines.Length - 1) HandleLineBreak(false);
			}
		}
		internal virtual void HandleRun(Run r, string text) { }

		/// <summary>
		/// The default of true makes ParseInlines drop line breaks that no other inline follows.
		/// </summary>
		internal virtual bool IgnoreTrailingNewlines() { return true; }
	}
	public abstract class MarkupExporter {
		protected readonly FlowDocument _doc;

		public MarkupExporter(FlowDocument doc) {
			_doc = doc;
		}
		public MarkupExporter(string s, string ffName, string fsize72) {
			var ff = FlowDocUtils.GetFontFamily(ffName);
			// The size is treated as points and converted to WPF pixels, so 12 * 96 / 72 = 16.
			var fs = FlowDocUtils.GetFontSize72(fsize72) * 96.0 / 72.0;
			if (FlowDocUtils.IsFlowDocument(s)) {
				try {
					s = FlowDocXML.Repair(s, false);
					_doc = (FlowDocument)XamlReader.Parse(s);
					_doc.TextAlignment = TextAlignment.Left;
				}
				catch (System.Exception ex) {
					RenmeNia.Util.Public.Logger.ExceptionOut(ex);
					_doc = new FlowDocument();
				}
			}
			else _doc = RawTextImporter.GetFlowDocument(s, ff, fs);
		}

		internal void ParseBlocks(MarkupCoder coder, IEnumerable<Block> col) {
			foreach (var b in col) {
				if (b is BlockUIContainer) { }
				else if (b is List) {
					var l = (List)b;
					coder.HandleList(l, true);
					foreach (var li in l.ListItems) {
						coder.HandleListItem(li, true);
						ParseBlocks(coder, li.Blocks);
						coder.HandleListItem(li, false);
					}
					coder.HandleList(l, false);
				}
				else if (b is Paragraph) {
					var para = b as Paragraph;
					if (IsContent(para.Inlines)) {
						coder.HandleParagraph(para, true);
						ParseInlines(coder, ((Paragraph)b).Inlines);
						coder.HandleParagraph(para, false);
					}
					else coder.HandleEmptyParagraph();
				}
				else if (b is Section) ParseBlocks(coder, ((Section)b).Blocks);
				else if (b is Table) {
					var tbl = (Table)b;
					coder.HandleTable(true);
					var m = new TableCellMatrix(tbl);
					// Only the first row is reported as a header, and only when the table has at
					// least one row group.
					var header = tbl.RowGroups.Count > 0;
					var isFixedColumnWidth = IsFixedColumnWidth(tbl);
					for (var r = 0; r < m.RowCount; r++) {
						coder.HandleTableRow(header, true);
						header = false;
						for (var c = 0; c < m.ColumnCount; c++) {
							// Column widths are passed only with the cells of row 0.
							var width = r == 0 ? GetColumnWidth(tbl, c, isFixedColumnWidth) : null;
							var info = m.GetCellInfo(r, c);
							var cell = m.GetCell(r, c);
							coder.HandleTableCell(cell, width, true);
							// Every grid position gets a begin/end pair, but a cell's blocks are
							// parsed only where IsBaseAt holds for that position.
							if (info.IsBaseAt(r, c)) ParseBlocks(coder, cell.Blocks);
							coder.HandleTableCell(cell, null, false);
						}
						coder.HandleTableRow(false, false);
					}
					coder.HandleTable(false);
				}
			}
		}

		public bool IsFixedColumnWidth(System.Windows.Documents.Table tbl) {
			var m = new TableCellMatrix(tbl);
			for (var c = 0; c < m.ColumnCount; c++) {
				if (tbl.Columns[c].Width.IsAbsolute) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// An absolute width becomes rounded pixels, so 120.6 gives "121px". A relative width
		/// becomes its value plus '%', so 2* gives "2%", but only when the table has no absolute
		/// column. Otherwise it gives null.
		/// </summary>
		public string GetColumnWidth(System.Windows.Documents.Table tbl, int index, bool isFixedColumnWidth) {
			if (tbl.Columns[index].Width.IsAbsolute) {
				return (System.Convert.ToInt32(System.Math.Round(tbl.Columns[index].Width.Value))).ToString() + "px";
			}
			else if (!isFixedColumnWidth) {
				return (System.Convert.ToInt32(System.Math.Round(tbl.Columns[index].Width.Value))).ToString() + "%";
			}
			else {
				return null;
			}
		}

		void ParseInlines(MarkupCoder coder, IEnumerable<Inline> col0) {
			var col = col0.ToList();
			for (var i = 0; i < col.Count(); i++) {
				var container = col[i] as InlineUIContainer;
				if (container != null) {
					var img = container.GetImage();
					if (img != null) coder.HandleImage(img);
				}
				else if (col[i] is LineBreak) {
					var shallHandle = false;
					if (coder.IgnoreTrailingNewlines()) {
						// The scan starts at the break itself, so a break is written only if some
						// later inline is not a break. For [run, break, break], neither break is
						// written.
						for (var j = i; j < col.Count; j++) if (!(col[j] is LineBreak)) shallHandle = true;
					}
					else shallHandle = true;
					if (shallHandle) coder.HandleLineBreak(i == col.Count - 1);
				}
				else {
					var run = col[i] as Run;
					if (run != null) {
						coder.HandleRun(run);
					}
					else {
						var span = col[i] as Span;
						if (span != null) {
							var hyperlink = col[i] as Hyperlink;
							if (hyperlink != null) {
								// The value returned by the begin call is passed back to the end
								// call.
								var uuid = coder.HandleHyperlink(hyperlink, true, null);
								if (span.Inlines.Count != 0) ParseInlines(coder, span.Inlines);
								else {
									// A hyperlink without inlines is written as "<<name>>". The
									// name is the attachment's DisplayName when a model is set and
									// an attachment is found, otherwise Nls.NlsWin.PropPicture.
									var s = Nls.NlsWin.PropPicture;
									if (FrameworkAccess.InoModel != null) {
										var cache = new AttachmentCache();
										var attachment = cache.GetNonCachedAttachment(hyperlink);
										s = (attachment != null) ? attachment.DisplayName : s;
									}
									coder.HandleText("<<" + s + ">>");
								}
								coder.HandleHyperlink(hyperlink, false, uuid);
							}
							else ParseInlines(coder, span.Inlines);
						}
						else {
							var block = col[i] as AnchoredBlock;
							if (block != null) ParseBlocks(coder, block.Blocks);
						}
					}
				}
			}
		}

		/// <summary>
		/// Line breaks and whitespace-only runs do not count as content. An image, any hyperlink,
		/// or text in nested spans or anchored blocks does.
		/// </summary>
		bool IsContent(IEnumerable<Inline> col) {
			foreach (var c in col) {
				var container = c as InlineUIContainer;
				if (container != null) {
					if (container.GetImage() != null) return true;
				}
				else {
					if (c is LineBreak)
						continue;
					var run = c as Run;
					if (run != null) {
						if (string.IsNullOrWhiteSpace(run.Text)) continue;
						return true;
					}
					var span = c as Span;
					if (span != null) {
						if (c is Hyperlink) return true;
						if (IsContent(span.Inlines)) return true;
						continue;
					}
					var block = c as AnchoredBlock;
					if (block != null && IsContent(block.Blocks)) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Any list or table counts as content whatever it holds; a UI container never does.
		/// </summary>
		bool IsContent(IEnumerable<Block> col) {
			foreach (var b in col) {
				if (b is BlockUIContainer) continue;
				if (b is List) return true;
				if (b is Table) return true;
				var para = b as Paragraph;
				if (para != null) {
					if (IsContent(para.Inlines)) return true;
					continue;
				}
				var section = b as Section;
				if (section != null && IsContent(section.Blocks)) return true;
			}
			return false;
		}

	}
}
