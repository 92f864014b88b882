/*
 * Holds the text box that find and replace act on and supplies do-nothing defaults for FindText,
 * SelectWrapAroundStart, ReplaceText and ReplaceAll, which subclasses override for each control
 * kind; the FindText default returns false, so such a control always reports no match.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using static System.StringComparison;

namespace RenmeNia.ApplicationFramework.Controls.RibbonGroup;

public abstract class EditInfoBase
{
    protected TextBoxBase Edit { get; private set; }

    public EditInfoBase(TextBoxBase edit)
    {
        Edit = edit;
    }

    public bool IsReadOnly => Edit.IsReadOnly;

    internal virtual bool FindText(string pattern, bool fwd, bool matchCase, bool word) => false;

    internal virtual void SelectWrapAroundStart(bool fwd)
    {
    }

    internal virtual void ReplaceText(string pattern, string replText, bool fwd, bool matchCase, bool word)
    {
    }

    internal virtual void ReplaceAll(string pattern, string replText, bool matchCase, bool word)
    {
    }
}
