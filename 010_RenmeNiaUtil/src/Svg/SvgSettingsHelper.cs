#region Using directives

using RenmeNia.API;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using System.Linq;

using System.Xml;
using RenmeNia.Util.ConfigurationFile;
using static RenmeNia.Util.Purpose.PurposeService;

#endregion Using directives

namespace RenmeNia.Util.Svg
{
  public static class SvgSettingsHelper
  {
    const string NAME_DEFAULT = "Default";
    const string TAG_SVG_GENERATION = "SvgGeneration";
    const string TAG_COMMENT = "comment";
    const string TAG_COLOR_SELECTION = "ColorSelection";
    const string TAG_COLOR_LABEL = "ColorLabel";
    const string TAG_SMART_ICON_SET = "SmartIconSet";
    const string TAG_SMART_ICON = "SmartIcon";
    const string TAG_NAME = "Name";

    public static ADApplicationConfiguration SetConfiguration(Model model)
    {
      var configDoc = new XmlDocument();
      var configRoot = XmlHelper.CreateXmlElement(configDoc, TAG_SVG_GENERATION);
      XmlHelper.CreateXmlAttribute(configRoot, TAG_COMMENT, "This file is generated. Do not edit.");
      XmlHelper.CreateXmlAttribute(configRoot, TAG_COLOR_SELECTION, GlobalOptions.ColourDisplayMode.ToString());
      if (GlobalOptions.ColourDisplayMode == ColorSelection.Label)
      {
        XmlHelper.CreateXmlAttribute(configRoot, TAG_COLOR_LABEL, GlobalOptions.ColourLabel);
      }
      if (GlobalOptions.SmartIconInfoMode.Count > 0)
      {
        var siElement = XmlHelper.CreateXmlElement(configRoot, TAG_SMART_ICON_SET);
        foreach (var item in GlobalOptions.SmartIconInfoMode)
        {
          if (!item.Equals("DiaSmartIconIDAccess") && !item.Equals("DiaSmartIconIDLock") && !item.Equals("DiaSmartIconIDPlaceHolder") && !item.Equals("DiaSmartIconIDTextCutting"))
          {
            XmlHelper.CreateXmlAttribute(XmlHelper.CreateXmlElement(siElement, TAG_SMART_ICON), TAG_NAME, item);
          }
        }
      }
      var xml = configDoc.InnerXml;
      var configPurpose = ADApplicationConfigurationHelper.GetConfigurationsOfPurpose(model, PurposeSvgGeneration).FirstOrDefault();
      if (configPurpose == null)
      {
        return ADApplicationConfigurationHelper.Create(model, NAME_DEFAULT, PurposeSvgGeneration, xml);
      }
      var appConfigDefault = configPurpose?.SeqEntry.Where(c => string.Equals(c.StrName, NAME_DEFAULT)).Select(c => c.OhConf).FirstOrDefault();
      if (appConfigDefault != null)
      {
        appConfigDefault.ConfigValue = xml;
      }
      return null;
    }

    public static void GetConfiguration(Model model)
    {
      var result = GlobalOptions.ColourDisplayMode;
      var label = GlobalOptions.ColourLabel;
      var iconInfoMode = GlobalOptions.SmartIconInfoMode;
      try
      {
        model.Connection.CacheClear();
        var configPurpose = ADApplicationConfigurationHelper.GetConfigurationsOfPurpose(model, PurposeSvgGeneration).FirstOrDefault();

        if (configPurpose != null)
        {
          var appConfigDefault = configPurpose?.SeqEntry.Where(c => string.Equals(c.StrName, NAME_DEFAULT)).Select(c => c.OhConf).FirstOrDefault();
          if (appConfigDefault != null)
          {
            var app = ConfigFile.XmlNodeFromXmlText(TAG_SVG_GENERATION, appConfigDefault.ConfigValue);

            var parent = XmlHelper.GetXmlAttribute(app, TAG_COLOR_SELECTION);
            if (parent == null)
            {
              result = ColorSelection.None;
            }
            else
            {
              try
              {
                result = (ColorSelection)System.Enum.Parse(typeof(ColorSelection), parent.Value);
              }
              catch
              {
                result = ColorSelection.None;
              }
            }
            if (result == ColorSelection.Label)
            {
              var labelEl = XmlHelper.GetXmlAttribute(app, TAG_COLOR_LABEL);
              if (labelEl != null)
              {
                label = labelEl.Value;
              }
            }

            var siSetNode = XmlHelper.GetXmlChildElement(app, TAG_SMART_ICON_SET);
            if (siSetNode != null)
            {
              var nodes = siSetNode.ChildNodes;
              iconInfoMode = new SmartIconSet();
              foreach (var item in nodes)
              {
                var nameNode = XmlHelper.GetXmlAttribute((XmlNode)item, TAG_NAME);
                if (nameNode != null)
                {
                  (iconInfoMode).Add(nameNode.Value);
                }
              }
            }
          }
        }
      }
      catch
      {

      }
      finally
      {
        GlobalOptions.SmartIconInfoMode = iconInfoMode;
        GlobalOptions.ColourDisplayMode = result;
        GlobalOptions.ColourLabel = label;
      }
    }
  }

}
