/*
 * Callback shape that takes an XmlElement and returns nothing.
 */
using System.Xml;

namespace RenmeNia.Util.UndoRedo.RakHistory
{
    public delegate void LoadFromDelegate(XmlElement xmlElem);
}
