/*
 * Copies character-level font formatting from one Excel range to another in two steps:
 * GetMixedFont reads the source and SetMixedForn writes to the target, sharing the per-character
 * list and the flags held on one instance. For each font attribute, a non-null, non-DBNull value
 * on the whole range marks it uniform and stores that one value for every character; otherwise
 * each character is read on its own. Writing then sets uniform attributes once on the whole target
 * and mixed ones character by character. Dispose clears the flags and the stored list, so a read
 * must come before the next write.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using SOLNONEX.Office.IR4E.Utils.FlowConversion;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.ExcelHelpers
{
    public class FormatCopyHelper : IDisposable
    {
        /// <summary>
        /// Each flag is true when the attribute had one value over the whole range read by
        /// GetMixedFont and false when it was read character by character; SetMixedForn uses it to
        /// choose between a single range write and a per-character write.
        /// </summary>
        public bool BoldRange { get; set; }
        public bool ColorRange { get; set; }
        public bool ColorIndexRange { get; set; }
        public bool FontStyleRange { get; set; }
        public bool ItalicRange { get; set; }
        public bool NameRange { get; set; }
        public bool SizeRange { get; set; }
        public bool StrikethroughRange { get; set; }
        public bool SubscriptRange { get; set; }
        public bool SuperscripRange { get; set; }
        public bool UnderlineRange { get; set; }
        /// <summary>
        /// Nullable because GetThemeColor sets it to null when reading the theme color throws; null
        /// then skips both the range write and the per-character write of theme color.
        /// </summary>
        public bool? ThemeColorRange { get; set; }
        public bool TintAndShadeRange { get; set; }
        public bool ThemeFontRange { get; set; }

        /// <summary>
        /// Filled from the Excel application's version on the first read and reset to zero by
        /// Dispose; a non-zero value stops it being read again.
        /// </summary>
        private decimal _mVer;

        /// <summary>
        /// One entry per character of the range last read, in character order; entry 0 holds the
        /// value used for uniform attributes.
        /// </summary>
        private List<FontFormat> _formats;

        /// <summary>
        /// Reads the font of a range, per character where it is mixed.
        /// </summary>
        /// <param name="range"></param>
        public void GetMixedFont(Range range)
        {
            // A new list on every call, so a second read replaces the formats of the first rather
            // than adding to them.
            _formats = new List<FontFormat>();
            if (_mVer == 0)
                _mVer = Convert.ToDecimal(ExcelCOMMethods.Instance.Application.Version);

            // Character count of the source range; the list gets exactly this many entries, and an
            // empty range leaves it empty, which makes SetMixedForn return at once.
            long i = range.Characters.Count;

            for (var index = 0; index < i; index++)
            {
                _formats.Add(new FontFormat());
            }

            // Excel gives null or DBNull for a font property that differs across the range.
            // Example: for "AB" with only A bold, Bold is mixed, so the else branch stores true at
            // index 0 and false at index 1, and BoldRange becomes false.
            var value = range.Font.Bold;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Bold = value);
                BoldRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    // Characters takes a 1-based start and a length, so index + 1 with length 1
                    // addresses the single character that matches list entry index.
                    _formats[index].Bold = range.Characters[index + 1, 1].Font.Bold;
                }
                BoldRange = false;
            }

            value = range.Font.ColorIndex;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.ColorIndex = value);
                ColorIndexRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].ColorIndex = range.Characters[index + 1, 1].Font.ColorIndex;
                }

                ColorIndexRange = false;
            }

            value = range.Font.Color;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Color = value);
                ColorRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Color = range.Characters[index + 1, 1].Font.Color;
                }

                ColorRange = false;
            }

            value = range.Font.Italic;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Italic = value);
                ItalicRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Italic = range.Characters[index + 1, 1].Font.Italic;
                }
                ItalicRange = false;
            }

            value = range.Font.Name;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Name = value);
                NameRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Name = range.Characters[index + 1, 1].Font.Name;
                }
                NameRange = false;
            }

            value = range.Font.Size;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Size = value);
                SizeRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Size = range.Characters[index + 1, 1].Font.Size;
                }

                SizeRange = false;
            }

            value = range.Font.Strikethrough;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Strikethrough = value);
                StrikethroughRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Strikethrough = range.Characters[index + 1, 1].Font.Strikethrough;
                }

                StrikethroughRange = false;
            }

            value = range.Font.Subscript;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Subscript = value);
                SubscriptRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Subscript = range.Characters[index + 1, 1].Font.Subscript;
                }

                SubscriptRange = false;
            }

            value = range.Font.Superscript;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Superscript = value);
                SuperscripRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Superscript = range.Characters[index + 1, 1].Font.Superscript;
                }

                SuperscripRange = false;
            }

            value = range.Font.Underline;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.Underline = value);
                UnderlineRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].Underline = range.Characters[index + 1, 1].Font.Underline;
                }

                UnderlineRange = false;
            }

            // Theme color is read in its own method so that an exception from that property is
            // caught without stopping the other attributes.
            GetThemeColor(range, i);

            value = range.Font.ThemeFont;
            // Only DBNull sends theme font to the per-character path here; a null value is stored
            // as if uniform.
            if (value != DBNull.Value)
            {
                _formats.ForEach(p => p.ThemeFont = value);
                ThemeFontRange = true;
            }
            else
            {
                for (var index = 0; index < i; index++)
                {
                    _formats[index].ThemeFont = range.Characters[index + 1, 1].Font.ThemeFont;
                }

                ThemeFontRange = false;
            }

            value = range.Font.TintAndShade;
            if (value != null && value != DBNull.Value)
            {
                _formats.ForEach(p => p.TintAndShade = value);
                TintAndShadeRange = true;
                // TintAndShade is the last attribute, so returning here on the uniform case only
                // skips the per-character loop below.
                return;
            }

            for (var index = 0; index < i; index++)
            {
                _formats[index].TintAndShade = range.Characters[index + 1, 1].Font.TintAndShade;
            }
            TintAndShadeRange = false;
        }

        /// <summary>
        /// The attribute makes the debugger step over this method, including the exception
        /// swallowed by its catch.
        /// </summary>
        [DebuggerStepThrough]
        private void GetThemeColor(Range range, long charCount)
        {
            object value;
            try
            {
                value = range.Font.ThemeColor;
                if (value != null && value != DBNull.Value)
                {
                    _formats.ForEach(p => p.ThemeColor = value);
                    ThemeColorRange = true;
                }
                else
                {
                    for (var index = 0; index < charCount; index++)
                    {
                        _formats[index].ThemeColor = range.Characters[index + 1, 1].Font.ThemeColor;
                    }

                    ThemeColorRange = false;
                }
            }
            catch
            {
                // Any failure while reading, whether on the range or on one character, marks theme
                // color as unknown; entries already set in the list are kept, but SetMixedForn
                // does not write them.
                ThemeColorRange = null;
                // ignored
            }
        }

        /// <summary>
        /// Applies the read fonts to the range, per character where they were mixed.
        /// </summary>
        public void SetMixedForn(Range range)
        {
            // Character count of the target range; the per-character loop indexes _formats with
            // it, so the target must have no more characters than the range that was read.
            int i = range.Characters.Count;

            // Nothing was read from a range with no characters, so there is nothing to apply.
            if (_formats.Count == 0)
                return;

            // Uniform attributes are written once on the whole target from entry 0, before any
            // per-character writes.
            if (BoldRange)
            {
                range.Font.Bold = _formats[0].Bold;
            }

            if (ColorIndexRange)
            {
                range.Font.ColorIndex = _formats[0].ColorIndex;
            }

            if (ColorRange)
            {
                range.Font.Color = _formats[0].Color;
            }

            if (ItalicRange)
            {
                range.Font.Italic = _formats[0].Italic;
            }

            if (NameRange)
            {
                range.Font.Name = _formats[0].Name;
            }

            if (SizeRange)
            {
                range.Font.Size = _formats[0].Size;
            }

            if (StrikethroughRange)
            {
                range.Font.Strikethrough = _formats[0].Strikethrough;
            }

            if (SubscriptRange)
            {
                range.Font.Subscript = _formats[0].Subscript;
            }

            if (SuperscripRange)
            {
                range.Font.Superscript = _formats[0].Superscript;
            }

            if (UnderlineRange)
            {
                range.Font.Underline = _formats[0].Underline;
            }

            if (ThemeColorRange == true)
            {
                range.Font.ThemeColor = _formats[0].ThemeColor;
            }

            if (ThemeFontRange)
            {
                // ThemeFont is stored as object and cast to the interop enum because the property
                // setter takes XlThemeFont.
                range.Font.ThemeFont = (XlThemeFont)_formats[0].ThemeFont;
            }

            if (TintAndShadeRange)
            {
                range.Font.TintAndShade = _formats[0].TintAndShade;
            }

            // When every attribute was uniform, with an unknown theme color counted as uniform,
            // the range writes above are complete and the per-character pass is skipped.
            if (BoldRange && ColorIndexRange && ColorRange && ItalicRange && NameRange && SizeRange && StrikethroughRange &&
                SubscriptRange && SuperscripRange && UnderlineRange && ThemeColorRange != false && ThemeFontRange && TintAndShadeRange)
                return;

            // Walks the target's characters; for each one, only attributes whose flag is false are
            // written from that character's own entry.
            for (var index = 0; index < i; index++)
            {
                // The 1-based single character of the target, paired with list entry index of the
                // source.
                Characters character = range.Characters[index + 1, 1];

                if (!BoldRange)
                {
                    character.Font.Bold = _formats[index].Bold;
                }

                if (!ColorIndexRange)
                {
                    character.Font.ColorIndex = _formats[index].ColorIndex;
                }

                if (!ColorRange)
                {
                    character.Font.Color = _formats[index].Color;
                }

                if (!ItalicRange)
                {
                    character.Font.Italic = _formats[index].Italic;
                }

                if (!NameRange)
                {
                    character.Font.Name = _formats[index].Name;
                }

                if (!SizeRange)
                {
                    character.Font.Size = _formats[index].Size;
                }

                if (!StrikethroughRange)
                {
                    character.Font.Strikethrough = _formats[index].Strikethrough;
                }

                if (!SubscriptRange)
                {
                    character.Font.Subscript = _formats[index].Subscript;
                }

                if (!SuperscripRange)
                {
                    character.Font.Superscript = _formats[index].Superscript;
                }

                if (!UnderlineRange)
                {
                    character.Font.Underline = _formats[index].Underline;
                }

                // Follows the ThemeColorRange == false condition, so a null ThemeColorRange writes
                // nothing here.
                if (ThemeColorRange == false)
                {
                    character.Font.ThemeColor = _formats[index].ThemeColor;
                }

                if (!ThemeFontRange)
                {
                    character.Font.ThemeFont = (XlThemeFont)_formats[index].ThemeFont;
                }

                if (!TintAndShadeRange)
                {
                    character.Font.TintAndShade = _formats[index].TintAndShade;
                }
            }
        }

        /// <summary>
        /// Resets every flag to false, ThemeColorRange included, and drops the list, so
        /// SetMixedForn needs a new GetMixedFont call before it can run again.
        /// </summary>
        public void Dispose()
        {
            // Zero makes the next GetMixedFont read the application version again.
            _mVer = 0.0M;
            ItalicRange = false;
            NameRange = false;
            SizeRange = false;
            StrikethroughRange = false;
            SubscriptRange = false;
            SuperscripRange = false;
            BoldRange = false;
            ColorRange = false;
            ColorIndexRange = false;
            FontStyleRange = false;
            TintAndShadeRange = false;
            ThemeFontRange = false;
            UnderlineRange = false;
            ThemeColorRange = false;
            _formats = null;
        }
    }
}
