using System;
using System.Linq;
using System.Xml;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using RenmeNia.ApplicationFramework.Find;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Public;

namespace RenmeNia.Dialog.Public.Find {
   public partial class FindService {
      /// <summary>
      /// Saves a search to the model.
      /// </summary>
      /// <param name="model">The Model connection.</param>
      /// <param name="name">The name of the search in the model.</param>
      /// <param name="sqlText">The sqlText.</param>
      /// <param name="overwrite">if true overwrite search with same name</param>
      /// <param name="selectionMode">use selection mode</param>
      /// <param name="overwriteResultRegion">overwrite result region mode</param>
      /// <returns>Return the search application configuration.</returns>
      public ADApplicationConfiguration SaveSearchToModel(Model model, string name, string sqlText, bool overwrite, FindSelection selectionMode, bool overwriteResultRegion) {

         // Without the configuration operation mode the method throws before anything is built or
         // written.
         if (!model.Login.AsExcellence.LoginId.HasOperationMode(K_OPERATIONMODE.OP_MODE_MUTE_CONFIGURATION)) {
            throw new Exception(NlsErr.OpModeEditModelWideConfMissing);
         }

         ADApplicationConfiguration appConf = null;
         var config = new ConfigFile();
         XmlElement element = XmlHelper.CreateXmlElement(config.Root, "Query");
         XmlHelper.CreateXmlAttribute(element, "Name", name);
         // FindMode is always stored as All; only the selection mode and the region flag vary per
         // call.
         XmlHelper.CreateXmlAttribute(element, "FindMode", (long)FindMode.ScriptSearch);
         XmlHelper.CreateXmlAttribute(element, "UseSelection", (long)selectionMode);
         XmlHelper.CreateXmlAttribute(element, "OverwriteResultRegion", overwriteResultRegion ? "true" : "false");
         XmlHelper.CreateXmlAttribute(element, "Text", sqlText);
         // The stored configuration value is the Query element's outer XML.
         var appConfValue = element.OuterXml;
         // Matching is by exact, case-sensitive display name; if several share a name, only the
         // first is considered.
         var searchAC = model.AsExcellenceModel.ModelRoot.GetApplicationConfigurationByPurpose(PURPOSE).FirstOrDefault(x => string.Equals(x.DisplayName, name));
         if (searchAC != null) {
            // When a search with this name exists and overwrite is false, nothing is changed and
            // null is returned, so callers must handle a null result.
            if (overwrite) {
               searchAC.ConfigValue = appConfValue;
               appConf = searchAC;
            }
         }
         else {
            appConf = ADApplicationConfigurationHelper.Create(model, name, PURPOSE, appConfValue, K_CONFIGOPTION.OPT_NONE);
         }

         return appConf;
      }
   }
}
