namespace SOLNONEX.Office.IR4W
{
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using SOLNONEX.Office.IR4W.Utils;
    using SOLNONEX.Office.Shared.Interfaces;

    /// <summary>
    /// The forms of the ribbon's methods that its callers use besides the written ones.
    /// </summary>
    public partial class InnoreqRibbon
    {
        /// <summary>
        /// Enables the model's controls when the session is logged in to a model, else disables them.
        /// </summary>
        public void IsInnovatorEnabled(PlugInClone session)
        {
            IsInnovatorEnabled(session, session != null && session.ApplicationController != null && session.ApplicationController.Models.Count > 0);
        }

        /// <summary>
        /// Logs the session out of every model it is logged in to.
        /// </summary>
        public void LogoutFromModels(PlugInClone session)
        {
            foreach (var model in session.ApplicationController.Models.ToList())
                LogoutFromModels(session, model);
        }

        /// <summary>
        /// Takes the model's templates from the server when the model is opened, checking them
        /// against the requirements of the document.
        /// </summary>
        public bool _StoreAllTemplateForModel(PlugInClone session, IModel model)
        {
            return _StoreAllTemplateForModel(session, model, GetAllContentControls(session, model), true);
        }

        /// <summary>
        /// The free text at the start of the range: up to the first content control in it, or the
        /// whole range when it holds none.
        /// </summary>
        public Range GetRangeWithFreeText(PlugInClone session, Range range)
        {
            var first = range.ContentControls.Cast<ContentControl>().OrderBy(c => c.Range.Start).FirstOrDefault();
            if (first == null)
                return range;
            return session.DocumentAttached.Range(range.Start, first.Range.Start - 1);
        }
    }
}
