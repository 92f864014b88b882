/*
 * Pairs a model element type T with its display text and free-text flag, and lists every T found
 * transitively under the model root, profiles excluded, as ADClientAble items. Any failure during
 * that query is logged, and the list is returned partly or wholly empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using SOLNONEX.Office.Shared.ApplicationLog;

namespace SOLNONEX.Office.ApplicationController.Classes.GenericTypes
{
    internal class GenericTypeClass<T> : GenericType where T : ELContAsgnAble
    {
        public GenericTypeClass(string text, bool wantsText)
        {
            Type = typeof(T);
            InternationalizedText = text;
            WantsText = wantsText;
        }

        /// <summary>
        /// Gets all elements.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public override List<ADClientAble> GetAllElements(Model model)
        {
            List<ADClientAble> list = new List<ADClientAble>();
            try
            {
                List<T> elements = model.AsExcellenceModel.ModelRoot.GetOwnedElementTransitiveDownExcludeProfiles<T>(K_CONTROL_OPTION.PackageModified);
                // OfType skips any element that does not implement ADClientAble instead of
                // throwing a cast error.
                list.AddRange(elements.OfType<ADClientAble>());
            }
            catch (Exception error)
            {
                ApplicationLogManager.AddInError_TaskPane(nameof(GenericTypes), error);
            }

            return list;
        }
    }
}
