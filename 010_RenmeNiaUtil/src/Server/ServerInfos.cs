using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace RenmeNia.Util.Server
{
    /// <summary>
    /// The open model as the server utilities see it: its root element, set when the model is opened.
    /// </summary>
    public static class ServerInfos
    {
        /// <summary> the root element of the open model; null while no model is open </summary>
        public static ADModel ModelRoot { get; private set; }

        public static void Initialize(Model model)
        {
            ModelRoot = model?.AsExcellenceModel?.ModelRoot;
        }
    }
}
