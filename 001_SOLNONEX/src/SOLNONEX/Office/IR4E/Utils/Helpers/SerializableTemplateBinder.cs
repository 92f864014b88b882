#region

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// This class is used to bind the ui-level serializable classes in order to be deserialize by the ac-level serializable class.
    /// as soon as you deserialize, you will get the right type
    /// </summary>
    internal sealed class SerializableTemplateBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName.EndsWith(".SerializableBBT"))
            {
                return typeof (SerializableBBT);
            }
            if (typeName.EndsWith(".SerializableCell"))
            {
                return typeof (SerializableCell);
            }
            if (typeName.Contains(".SerializableCell"))
                return typeof(List<SerializableCell>);
            if (typeName.EndsWith(".MergeRange"))
            {
                return typeof(MergeRange);
            }
            if (typeName.Contains(".MergeRange"))
                return typeof (List<MergeRange>);
            if (typeName.EndsWith(".CellPoint"))
                return typeof (CellPoint);
            if (typeName.EndsWith(".SColorStop"))
                return typeof(SColorStop);
            if (typeName.Contains(".SColorStop"))
                return typeof(List<SColorStop>);
            if (typeName.EndsWith(".SBorder"))
                return typeof (SBorder);
            if (typeName.Contains(".SBorder"))
                return typeof(List<SBorder>);
            return null;
        }
    }
}
