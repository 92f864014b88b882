/*
 * Tracks the character formatting that is active while BBCode tags are read in order, and applies
 * it to each new Run. ApplyTag switches flags on opening and closing keywords and returns whether
 * it used the tag, so a caller can offer the tag to other handlers when it returns false. The
 * state lasts between calls, so a style applies to every Run made after its opening tag until its
 * closing tag. SetRunProperties sets only the properties that are active, so the others are
 * inherited from the enclosing list or document.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    internal class BBcCharFormatHandler
    {
        private bool _isBold;
        private bool _isItalics;
        private bool _isUnderline;
        private bool _isStrikeThrough;
        private Brush _fgColor;
        private Brush _bgColor;
        internal FontFamily CurrentFontFamily;
        internal double CurrentFontSize;

        /// <summary>
        /// Styles are flags, not counters: "[b][b]x[/b]y" leaves y plain, because one "/b" clears
        /// the flag. Keywords must match exactly, including case. "size" and "/size" are used
        /// without any change, so they never reach the other handlers. If a "color" value cannot be
        /// parsed, the brush becomes null and later runs keep the inherited foreground.
        /// </summary>
        internal bool ApplyTag(BBcTag tag)
        {
            switch (tag.Keyword)
            {
                case "b":
                    _isBold = true;
                    return true;
                case "/b":
                    _isBold = false;
                    return true;
                case "i":
                    _isItalics = true;
                    return true;
                case "/i":
                    _isItalics = false;
                    return true;
                case "u":
                    _isUnderline = true;
                    return true;
                case "/u":
                    _isUnderline = false;
                    return true;
                case "s":
                    _isStrikeThrough = true;
                    return true;
                case "/s":
                    _isStrikeThrough = false;
                    return true;
                case "size":
                    return true;
                case "/size":
                    return true;
                case "color":
                    _fgColor = GetBrush(tag.Value);
                    return true;
                case "/color":
                    _fgColor = null;
                    return true;
            }
            return false;
        }

        private Brush GetBrush(string value)
        {
            try
            {
                // ColorConverter accepts named colours such as "Red" and hex forms such as
                // "#FF0000". Any failure, including a null value, falls to the catch and returns
                // null.
                return new SolidColorBrush((Color) ColorConverter.ConvertFromString(value));
            }
            catch
            {
                return null;
            }
        }

        internal static double GetFontSize(string value)
        {
            try
            {
                // Parsing uses the invariant culture, so "10.5" reads with a period under any
                // locale. Points become DIPs at 96/72: for example, 12 pt gives 16.
                double size = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                return size * 96 / 72; // convert Pt to DIP
            }
            catch
            {
                // Returning 0 means "no size", because SetRunProperties applies only sizes greater
                // than 0.
                return 0;
            }
        }

        internal static bool IsFontFamilyValue(string value)
        {
            // Only letters, digits and spaces pass. "Times New Roman" is accepted and "Arial;x" is
            // rejected. An empty string returns true because the loop never runs.
            foreach (char ch in value)
                if (!char.IsLetterOrDigit(ch) && ch != ' ')
                    return false;
            return true;
        }

        internal void SetRunProperties(Run r)
        {
            if (_isBold)
                r.FontWeight = FontWeights.Bold;
            if (_isItalics)
                r.FontStyle = FontStyles.Oblique;
            // Underline and strikethrough go into one collection, so both show when both flags are
            // set.
            if (_isStrikeThrough || _isUnderline)
            {
                TextDecorationCollection decoCol = new TextDecorationCollection();
                if (_isUnderline) decoCol.Add(TextDecorations.Underline);
                if (_isStrikeThrough) decoCol.Add(TextDecorations.Strikethrough);
                r.TextDecorations = decoCol;
            }
            if (_fgColor != null)
                r.Foreground = _fgColor;
            if (_bgColor != null)
                r.Background = _bgColor;
            if (CurrentFontSize > 0)
                r.FontSize = CurrentFontSize;
            if (CurrentFontFamily != null)
                r.FontFamily = CurrentFontFamily;
        }
    }
}
