/*
 * Objects identified by ObjectRegistryId that write and read themselves through an XmlElement.
 */
using System.Xml;

namespace RenmeNia.Util.UndoRedo
{
    public interface IUndoRedoSerializable
    {
        string ObjectRegistryId { get; }
        void SaveTo(XmlElement node);
        void LoadFrom(XmlElement node);
    }
}
