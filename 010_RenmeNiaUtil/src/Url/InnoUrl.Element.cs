using System;
using RenmeNia.API.icw2elem;
using RenmeNia.API.srv;

namespace RenmeNia.Util.Url
{
    /// <summary>
    /// Links of model elements
    /// </summary>
    public partial class InnoUrl
    {
        /// <summary> link to the element in its model; with throwOnInvalid an element outside a model throws </summary>
        public InnoUrl(ELElement element, bool throwOnInvalid)
        {
            var model = element?.Context as Model;
            if (model != null)
            {
                Rep = model.Server?.Name;
                ModelName = model.Name;
                if (model.ModelType != K_ADMODEL.Excellence)
                    AddParameter(PARAM_MODEL_TYPE, model.ModelType.ToString());
                AddParameter(PARAM_UUID, element.UUID);
            }
            if (throwOnInvalid && !IsValidInnoUrl)
                throw new UriFormatException(element?.ToString());
        }

        /// <summary> link to the element; inohost gives the server that holds it </summary>
        public static InnoUrl Create(ELElement element, out string inohost)
        {
            inohost = (element?.Context as Model)?.Server?.LicenseServer?.InoHost?.ToString();
            return new InnoUrl(element, false);
        }

        /// <summary> true when the link points into this model </summary>
        public bool IsUrlOfModel(Model model)
        {
            return model != null && IsValidInnoUrl && ModelName == model.Name && (model.Server == null || Rep == model.Server.Name);
        }

        /// <summary> the linked element of the model, or null </summary>
        public ELElement DetectSelectionElement(Model model)
        {
            return Uuid != null && IsUrlOfModel(model) ? model.FindByUUID(Uuid) : null;
        }

        public static ELUUIDAble FindByUuid(Model model, string uuid)
        {
            return model?.FindByUUID(uuid) as ELUUIDAble;
        }
    }
}
