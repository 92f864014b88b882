/*
 * Lets an object save its settings into an XmlElement and read them back.
 */
using System.Xml;
using RenmeNia.Util.Public;

namespace RenmeNia.ApplicationFramework.ContentManager
{
    public interface IConfigurable
    {
        void WriteConfigurationToXmlElement(XmlElement node);
        void ReadConfigurationFromXmlElement(XmlElement node);
    }
}
