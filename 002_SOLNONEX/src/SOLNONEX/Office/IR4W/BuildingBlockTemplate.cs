using System;
using System.Drawing;
using System.Runtime.Serialization;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.IR4W
{
    /// <summary>
    /// A requirement template of a stereotype: the Word contents (Range, as WordOpenXML) a
    /// requirement is made of. Stored on the server as the building block's content, written
    /// with the BinaryFormatter.
    /// </summary>
    [Serializable]
    public class BuildingBlockTemplate
    {
        public BuildingBlockTemplate()
        {
        }

        public BuildingBlockTemplate(IStereotype stereotype, string name)
        {
            StereotypeUuid = stereotype?.Uuid;
            Name = name;
        }

        public string Name { get; set; }

        public string StereotypeUuid { get; set; }

        /// <summary>
        /// The template's contents as WordOpenXML.
        /// </summary>
        public string Range { get; set; }

        public Bitmap Image { get; set; }

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Name of the model the template was taken into.
        /// </summary>
        public string Model { get; set; }

        public ModelType ModelType { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Reads templates written by any version of the add-in: every type named
    /// BuildingBlockTemplate, whatever its assembly or namespace, is read as this one.
    /// </summary>
    public class BuildingBlockTemplateBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == "BuildingBlockTemplate" || typeName.EndsWith(".BuildingBlockTemplate"))
                return typeof(BuildingBlockTemplate);
            return Type.GetType(typeName + ", " + assemblyName);
        }
    }
}
