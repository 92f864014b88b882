namespace SOLNONEX.Office.IR4W
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Office.Interop.Word;
    using Microsoft.Office.Tools.Ribbon;
    using SOLNONEX.Office.IR4W.Utils;
    using SOLNONEX.Office.Shared.Interfaces;

    /// <summary>
    /// The forms of the ribbon's methods that its callers use besides the written ones.
    /// </summary>
    public partial class InnoreqRibbon
    {
        /// <summary>
        /// The document whose session the ribbon shows.
        /// </summary>
        private Document _documentShown;

        /// <summary>
        /// Word shows another document: the ribbon's state goes into the session of the document
        /// it showed, and the ribbon shows the active document's session as that document left it.
        /// </summary>
        private void ShowSessionOfActiveDocument()
        {
            var shown = _documentShown;
            _documentShown = Globals.ThisAddIn.Application.ActiveDocument;
            if (shown == _documentShown)
                return;
            var previous = DocumentSessionManager.Instance.AddInList.Values.FirstOrDefault(s => s != null && s.DocumentAttached == shown);
            if (previous != null)
                SessionSave(previous.UUID);
            var session = DocumentSessionManager.Instance.SessionGet(Globals.ThisAddIn.GetUUIDOfDocument(_documentShown, false));
            if (session == null)
                return;
            foreach (RibbonGroup group in tabFeatures.Groups)
            {
                foreach (RibbonControl control in group.Items)
                {
                    control.Enabled = session.GetEnabledForItem(control.Id, control.Enabled);
                    control.Tag = session.GetTagForItem(control.Id, control.Tag);
                    var image = session.GetImageForItem(control.Id);
                    if (image != null && control is RibbonButton button)
                        button.Image = image;
                    if (control is RibbonComboBox combo)
                    {
                        combo.Items.Clear();
                        foreach (var stored in session.GetItemsForItem(control.Id) ?? new List<PlugInClone.RibbonItem>())
                        {
                            var item = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                            item.Label = stored.Text;
                            item.Tag = stored.Tag;
                            item.Image = stored.Image;
                            combo.Items.Add(item);
                        }
                        combo.Text = session.GetTextFromItem(control.Id);
                    }
                }
            }
        }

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
