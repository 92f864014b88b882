/*
 * Wraps a creation position with its localized label for showing in a list. ToString returns the
 * same label, so controls without a display path show it too.
 */
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.Shared.Controls.NewElement
{
    /// <summary>A position the new element can take, with its text.</summary>
    public class ElementPosition
    {
        public ElementPosition(RequirementPositionAtCreate position)
        {
            Position = position;
        }

        public RequirementPositionAtCreate Position { get; private set; }

        public string Text
        {
            get
            {
                // Three positions have resource texts; any other value falls back to its enum
                // name.
                switch (Position)
                {
                    case RequirementPositionAtCreate.AsBrotherBefore: return Resources.CvPositionAtCreateBefore;
                    case RequirementPositionAtCreate.AsBrotherAfter: return Resources.CvPositionAtCreateAfter;
                    case RequirementPositionAtCreate.AsChildLast: return Resources.CvPositionAtCreateUnder;
                    default: return Position.ToString();
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
