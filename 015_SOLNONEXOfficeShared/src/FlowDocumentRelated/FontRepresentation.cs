/*
 * Captures the formatting of a piece of flow-document text, such as weight, style, size, family,
 * colours, decorations and list marker, together with that text. One constructor reads an Inline
 * including its text. The other reads a ListItem and sets no text. FlowDocumentComparer uses
 * EqualFont to merge adjacent runs that share formatting, and then to compare two documents run by
 * run. EqualFont ignores Text, so callers compare text separately.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace SOLNONEX.Office.Shared.FlowDocumentRelated {
    public class FontRepresentation {
        // Properties
        public Brush BackgroundColor { get; set; }
        /// <summary>
        /// EqualFont compares brushes by their ToString output, so two separate brush instances
        /// with the same colour count as equal, and a null brush counts as the empty string.
        /// </summary>
        public Brush Color { get; set; }
        /// <summary>
        /// EqualFont compares these by count and by the reference of each entry, not by value.
        /// </summary>
        public TextDecorationCollection Underline { get; set; }
        public FontWeight Bold { get; set; }
        public FontStyle Italic { get; set; }
        public double Size { get; set; }
        public string FontFamily { get; set; }
        public string Text { get; set; }


        /// <summary>
        /// Keeps the enum's default value for runs from plain paragraphs.
        /// FlowDocumentComparer.ProcessList sets it after construction for paragraphs inside a
        /// list.
        /// </summary>
        public TextMarkerStyle Listmarker { get; set; }

        /// <summary>
        /// Initialize a <see cref="FontRepresentation"/> variable of documents font.
        /// </summary>
        public FontRepresentation() { }

        /// <summary>
        /// Initialize a <see cref="FontRepresentation"/> variable and converts a section of a 
        /// <seealso cref="FlowDocument"/> into a Flow Document font representation.
        /// </summary>
        /// <param name="section"><seealso cref="Inline"/></param>
        public FontRepresentation(Inline section) {
            // Reads the effective values on the Inline, so formatting inherited from its paragraph
            // is included.
            this.Bold = section.FontWeight;
            this.Color = section.Foreground;
            this.BackgroundColor = section.Background;
            this.Italic = section.FontStyle;
            this.Underline = section.TextDecorations;
            this.Size = section.FontSize;
            // Only the family's Source string is kept, so families are compared by name.
            this.FontFamily = section.FontFamily.Source;
            // The TextRange spans the inline's whole content, so the text of nested inlines is
            // included.
            TextRange range = new TextRange(section.ContentStart, section.ContentEnd);
            this.Text = range.Text;
        }

        /// <summary>
        /// Initialize a <see cref="FontRepresentation"/> variable and converts a listitem of a 
        /// <seealso cref="FlowDocument"/> into a Flow Document font representation.
        /// </summary>
        /// <param name="listItem"><seealso cref="ListItem"/></param>
        public FontRepresentation(ListItem listItem) {
            // Text is left null here, and listItem.List must not be null, because its MarkerStyle
            // is read.
            this.Bold = listItem.FontWeight;
            this.Italic = listItem.FontStyle;
            this.Listmarker = listItem.List.MarkerStyle;
            this.Size = listItem.FontSize;
            this.FontFamily = listItem.FontFamily.Source;
            this.Color = listItem.Foreground;
            this.BackgroundColor = listItem.Background;
            // An empty collection, so it matches only a representation that has no decorations.
            this.Underline = new TextDecorationCollection();
        }

        /// <summary>
        /// Returns true only when every formatting field matches. Text is never compared.
        /// FontFamily and Underline on both sides have to be non-null.
        /// </summary>
        public bool EqualFont(FontRepresentation other) {
            string tmpThisColor = (this.Color != null) ? this.Color.ToString() : "";
            string tmpOtherColor = (other.Color != null) ? other.Color.ToString() : "";

            string tmpThisBGColor = (this.BackgroundColor != null) ? this.BackgroundColor.ToString() : "";
            string tmpOtherBGColor = (other.BackgroundColor != null) ? other.BackgroundColor.ToString() : "";


            // Size uses exact double equality, so 12 and 12.0000001 count as different.
            if (this.Bold != other.Bold ||
            this.Italic != other.Italic ||
            this.Size != other.Size ||
            !this.FontFamily.Equals(other.FontFamily) ||
            this.Listmarker != other.Listmarker ||
            !tmpThisColor.Equals(tmpOtherColor) ||
            !tmpThisBGColor.Equals(tmpOtherBGColor) ||
                        this.Underline.Count != other.Underline.Count) {
                return false;
            }
            else {
                //vergleiche jede Line mittels referenz object aus MCollection<TextDecoration>
                if (this.Underline.Count > 0) {
                    // Decorations are paired by position, so the same decorations in a different
                    // order count as different.
                    for (int i = 0; i < this.Underline.Count; i++) {
                        // Two decorations with identical settings but distinct instances count as
                        // different. Only a shared instance matches.
                        if (!ReferenceEquals(this.Underline[i], other.Underline[i])) {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
    }
}
