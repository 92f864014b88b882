/*
 * Holds one logged message together with the element it concerns and its severity, reusing the
 * display properties of the element's name item. Equality and hashing use element, message and
 * type, which lets the logger spot duplicates.
 */
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Nls;

namespace RenmeNia.Controls.Logging
{
    public sealed class ResultItem : ADClientAbleNameItem
    {
        private string _message;
        private ResultItemType _messageType;

        public ResultItem(ADClientAble oh)
        {
            // A placeholder name stays until Assign copies real display data.
            DisplayName = NlsDlg.NoElement;
            RenameElement = oh;
        }
        /// <summary>
        /// Copies only display properties; the element, message and type stay unchanged.
        /// </summary>
        internal void Assign(ADClientAbleNameItem item)
        {
            DisplayName = item.DisplayName;
            HasAccess = item.HasAccess;
            NodeSymbol = item.NodeSymbol;
            SeqText = item.SeqText;
            TextColour = item.TextColour;
            ShowIcon = item.ShowIcon;
        }

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // Trimming makes " x " and "x" equal entries.
                if (value != null)
                    value = value.Trim();
                _message = value;
            }
        }
        public ResultItemType MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj is ResultItem && Equals((ResultItem)obj);
        }

        private bool Equals(ResultItem other)
        {
            // Elements compare with object.Equals, so two null elements also match.
            return object.Equals(RenameElement, other.RenameElement) && string.Equals(_message, other._message) && _messageType == other._messageType;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (RenameElement != null ? RenameElement.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Message != null ? Message.GetHashCode() : 0);
                // Uses the same three values as Equals, so equal items hash alike.
                hashCode = (hashCode * 397) ^ (int)MessageType;
                return hashCode;
            }
        }
    }
}
