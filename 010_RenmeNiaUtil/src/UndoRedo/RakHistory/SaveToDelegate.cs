/*
 * Callback shape that is handed an XmlElement and returns nothing.
 */
using System.Xml;

namespace RenmeNia.Util.UndoRedo.RakHistory
{
    public delegate void SaveToDelegate(XmlElement xmlElem);
}
