/*
 * Wraps one ARG_XTextRep so it can be shown with styling. Text, kind, underline, wrap and
 * attribute values are read straight from the wrapped object, while display text, flags, colour
 * and font are held in the wrapper. Setting Arg replaces null with an empty string representation
 * and derives the colour and the read-only flag. The font is built lazily from the wrapped font
 * name on first access. Static helpers build single text representations or wrap a list, and
 * Assign and Clone copy one wrapper's state onto another.
 */
using System.Collections.Generic;
using RenmeNia.API.icw2meta;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2model;
using System.Windows.Media;
using System.Windows;
using System.Diagnostics;

namespace RenmeNia.Util.Server
{
    public class WrapperForArgXTextRep
    {
        #region Interface

        #region Arg

        /// <summary>
        /// The ARG_XTextRep of this instance
        /// </summary>
        public virtual ARG_XTextRep Arg
        {
            // Setting Arg runs setArg, which also recomputes IsReadOnly and may replace Forground.
            get { return getArg(); }
            set { setArg(value); }
        }

        #endregion

        #region DisplayText

        /// <summary>
        /// The display text
        /// </summary>
        public virtual string DisplayText
        {
            get { return _DisplayText; }
            set { _DisplayText = value; }
        }

        #endregion

        #region IsReadOnly

        /// <summary>
        /// Whether the text is readonly
        /// </summary>
        public virtual bool IsReadOnly
        {
            // Set only in setArg: true unless the wrapped attribute list holds exactly one entry.
            get { return _IsReadOnly; }
        }

        #endregion

        #region KText

        /// <summary>
        /// Whether the text is a literal or an object reference
        /// </summary>
        public virtual K_TEXT_REP KText
        {
            get { return getKText(); }
        }

        #endregion

        #region StrText

        /// <summary>
        /// The text value
        /// </summary>
        public virtual string StrText
        {
            get { return getStrText(); }
        }

        #endregion

        #region DecorateAsDiagram

        public virtual bool DecorateAsDiagram
        {
            get { return _DecorateAsDiagram; }
            set { _DecorateAsDiagram = value; }
        }

        #endregion

        #region IgnoreFont

        public virtual bool IgnoreFont
        {
            get { return _IgnoreFont; }
            set { _IgnoreFont = value; }
        }

        #endregion

        #region FontFamily

        /// <summary>
        /// Reading or writing any of the four font properties goes through the lazily built Font.
        /// The first such access fixes the base font from the current Arg.
        /// </summary>
        public virtual FontFamily FontFamily
        {
            get { return getFontFamily(); }
            set { setFontFamily(value); }
        }

        #endregion

        #region FontSize

        public virtual double FontSize
        {
            get { return getFontSize(); }
            set { setFontSize(value); }
        }

        #endregion

        #region FontStyle

        public virtual FontStyle FontStyle
        {
            get { return getFontStyle(); }
            set { setFontStyle(value); }
        }

        #endregion

        #region FontWeight

        public virtual FontWeight FontWeight
        {
            get { return getFontWeight(); }
            set { setFontWeight(value); }
        }

        #endregion

        #region Forground

        /// <summary>
        /// The color of the font
        /// </summary>
        public virtual SolidColorBrush Forground
        {
            // Null when the wrapped object carried no colour; setArg leaves the value unchanged in
            // that case.
            get { return _Forground; }
            set { _Forground = value; }
        }

        #endregion

        #region BUnderline

        /// <summary>
        /// Whether the text is underlined
        /// </summary>
        public virtual bool BUnderline
        {
            get { return getBUnderline(); }
        }

        #endregion

        #region BHardWrap

        public virtual bool BHardWrap
        {
            get { return getBHardWrap(); }
        }

        #endregion

        #region SeqAttr

        /// <summary>
        /// The list of attribute values
        /// </summary>
        public virtual List<ARG_VAttrStringValue> SeqAttr
        {
            get { return getSeqAttr(); }
        }

        #endregion

        #region CreateWrapperList(List<ARG_XTextRep> source)

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static List<WrapperForArgXTextRep> CreateWrapperList(List<ARG_XTextRep> source)
        {
            return sCreateWrapperList(source);
        }

        #endregion

        #region CreateARG_XTextRep(string text)

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static ARG_XTextRep CreateARG_XTextRep(string text)
        {
            return sCreateARG_XTextRep(text);
        }

        #endregion

        #region CreateARG_XTextRepList(string text)

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public static List<ARG_XTextRep> CreateARG_XTextRepList(string text)
        {
            return sCreateARG_XTextRepList(text);
        }

        #endregion

        #region Assign(WrapperForArgXTextRep source)

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public virtual void Assign(WrapperForArgXTextRep source)
        {
            oAssign(source);
        }

        #endregion

        #region Clone()

        [global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public virtual WrapperForArgXTextRep Clone()
        {
            return oClone();
        }

        #endregion

        #endregion

        #region Private Variables

        private string _DisplayText;
        private bool _IsReadOnly;
        private bool _DecorateAsDiagram;
        private bool _IgnoreFont;
        private SolidColorBrush _Forground;
        private ARG_XTextRep _Arg;

        /// <summary>
        /// Stays null until the Font property first fills it.
        /// </summary>
        private Util.FontColorHelper.InoFont _Font;

        #endregion

        #region Private Properties

        #region Font

        private Util.FontColorHelper.InoFont Font
        {
            get
            {
                // The font is computed once per wrapper; a later change of Arg does not rebuild
                // it.
                if (_Font == null)
                {
                    // When the wrapped object has a font, its name is converted. Otherwise Verdana
                    // at size 12, with normal style and weight, is used.
                    if (Arg.ValFont != null)
                        _Font = Util.FontColorHelper.InoFontConverter.ConvertFont(Arg.ValFont.StrName);
                    else
                        _Font = new Util.FontColorHelper.InoFont(new System.Windows.Media.FontFamily("Verdana"), 12, System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal);
                }
                return _Font;
            }
        }

        #endregion

        #endregion

        #region Constructor

        public WrapperForArgXTextRep(ARG_XTextRep repInfo)
        {
            Arg = repInfo;
        }

        #endregion

        #region Private Methods

        #region sCreateWrapperList(List<ARG_XTextRep> source)

        private static List<WrapperForArgXTextRep> sCreateWrapperList(List<ARG_XTextRep> source)
        {
            List<WrapperForArgXTextRep> result = new List<WrapperForArgXTextRep>();
            // A null source list throws on enumeration. Null entries are accepted, because the
            // constructor turns each one into an empty text representation.
            foreach (ARG_XTextRep argRep in source)
            {
                WrapperForArgXTextRep writ = new WrapperForArgXTextRep(argRep);
                // Every wrapper built from a list has IgnoreFont set. A wrapper made directly with
                // the constructor keeps it false.
                writ.IgnoreFont = true;
                result.Add(writ);
            }
            return result;
        }

        #endregion

        #region sCreateARG_XTextRep(string text)

        private static ARG_XTextRep sCreateARG_XTextRep(string text)
        {
            // Builds a plain string representation with the given text and an empty attribute
            // list. A wrapper around it is therefore read-only.
            return new ARG_XTextRep(K_TEXT_REP._STRINGTEXT, text, null, null, false, false, new List<ARG_VAttrStringValue>(), false);
        }

        #endregion

        #region sCreateARG_XTextRepList(string text)

        private static List<ARG_XTextRep> sCreateARG_XTextRepList(string text)
        {
            // Goes through the public CreateARG_XTextRep, so both build the same shape. The list
            // always holds exactly one item.
            return new List<ARG_XTextRep>() { CreateARG_XTextRep(text) };
        }

        #endregion

        #region getBHardWrap()

        private bool getBHardWrap()
        {
            return Arg.BHardWrap;
        }

        #endregion

        #region getBUnderline()

        private bool getBUnderline()
        {
            return Arg.BUnderline;
        }

        #endregion

        #region getStrText()

        private string getStrText()
        {
            return Arg.StrText;
        }

        #endregion

        #region getKText()

        private K_TEXT_REP getKText()
        {
            return Arg.KText;
        }

        #endregion

        #region getSeqAttr()

        private List<ARG_VAttrStringValue> getSeqAttr()
        {
            return Arg.SeqAttr;
        }

        #endregion

        #region setArg(ARG_XTextRep value)

        private void setArg(ARG_XTextRep value)
        {
            // A null value, as Clone passes, becomes an empty string representation, so the
            // getters that read Arg never see null.
            if (value == null)
                value = new ARG_XTextRep(K_TEXT_REP._STRINGTEXT, "", null, null, false, false, new List<ARG_VAttrStringValue>(), false);

            _Arg = value;
            // The colour is taken from the wrapped object only when present; otherwise the
            // previous Forground stays.
            if (value.ValColor != null)
                Forground = Util.FontColorHelper.InoColorConverter.ConvertToBrush(value.ValColor.StrName);

            // Example: an attribute list with one value makes the wrapper editable. A null list,
            // an empty list or two values make it read-only.
            _IsReadOnly = value.SeqAttr == null || value.SeqAttr.Count != 1;
        }

        #endregion

        #region getFontFamily()

        private FontFamily getFontFamily()
        {
            return Font.FFamily;
        }

        #endregion

        #region setFontFamily(FontFamily value)

        private void setFontFamily(FontFamily value)
        {
            Font.FFamily = value;
        }

        #endregion

        #region getFontSize()

        private double getFontSize()
        {
            return Font.FSize;
        }

        #endregion

        #region setFontSize(double value)

        private void setFontSize(double value)
        {
            Font.FSize = value;
        }

        #endregion

        #region getFontStyle()

        private FontStyle getFontStyle()
        {
            return Font.FStyle;
        }

        #endregion

        #region setFontStyle(FontStyle value)

        private void setFontStyle(FontStyle value)
        {
            Font.FStyle = value;
        }

        #endregion

        #region getFontWeight()

        private FontWeight getFontWeight()
        {
            return Font.FWeight;
        }

        #endregion

        #region setFontWeight(FontWeight value)

        private void setFontWeight(FontWeight value)
        {
            Font.FWeight = value;
        }

        #endregion

        #region getArg()

        private ARG_XTextRep getArg()
        {
            return _Arg;
        }

        #endregion

        #region oAssign(WrapperForArgXTextRep source)

        private void oAssign(WrapperForArgXTextRep source)
        {
            // Arg is copied first, so setArg derives the colour and IsReadOnly from the source's
            // object. The Forground copy below then replaces that colour with the source's current
            // one.
            Arg = source.Arg;
            DecorateAsDiagram = source.DecorateAsDiagram;
            IgnoreFont = source.IgnoreFont;
            // Each font setter first builds this wrapper's Font from the new Arg if it is not
            // built yet. It then overwrites family, size, style and weight with the source's
            // values.
            FontFamily = source.FontFamily;
            FontSize = source.FontSize;
            FontStyle = source.FontStyle;
            FontWeight = source.FontWeight;
            Forground = source.Forground;
            IgnoreFont = source.IgnoreFont;
        }

        #endregion

        #region oClone()

        private WrapperForArgXTextRep oClone()
        {
            // Starts from a null Arg, which setArg turns into a placeholder until Assign replaces
            // it. The clone then shares the source's ARG_XTextRep instance rather than a copy.
            WrapperForArgXTextRep result = new WrapperForArgXTextRep(null);
            result.Assign(this);
            return result;
        }

        #endregion

        #endregion
    }
}
