/*
 * Collects message fragments into one text, separated by blank lines, and can show the collected
 * text as an error.
 */
namespace RenmeNia.Windows.StandardDialog
{
  public class MessageText
  {
    private string _text = string.Empty;

    public virtual string Text => this._text;

    public virtual void Add(string text) => this.oAdd(text);

    public virtual void ErrorOut() => this.oErrorOut();

    public bool IsEmpty => string.IsNullOrEmpty(this._text);

    private void oAdd(string text)
    {
      // Null and empty fragments are ignored, so no stray separators appear.
      if (string.IsNullOrEmpty(text))
        return;
      this._text += this.IsEmpty ? "" : "\n\n";
      this._text += text;
    }

    /// <summary>
    /// Builds a new instance from both texts in order. A null operand contributes nothing, and
    /// neither operand is changed.
    /// </summary>
    public static MessageText operator +(MessageText msgText1, MessageText msgText2)
    {
      MessageText messageText = new MessageText();
      if (msgText1 != null)
        messageText.Add(msgText1._text);
      if (msgText2 != null)
        messageText.Add(msgText2._text);
      return messageText;
    }

    private void oErrorOut()
    {
      // Nothing is shown when no text was collected.
      if (string.IsNullOrEmpty(this._text))
        return;
      Msg.Error(this._text);
    }
  }
}
