using RenmeNia.API.icw2meta;
using RenmeNia.Nls;
using RenmeNia.Util.Command;
using RenmeNia.Util.RegistryManager;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

using RenmeNia.Util.Public;
using RenmeNia.Util.Sys;

namespace RenmeNia.Util.InoRef
{
    public static class InoRefHelper
    {
        private static string _DefaultFilePath;
        public static string DefaultFilePath
        {
            get { return _DefaultFilePath; }
        }

        static InoRefHelper()
        {
            _DefaultFilePath = Path.Combine(RegistryManager.RegistryManager.INODIR, "inoref.xml");
        }

        [GeneratedCode("Innovator", "10.1")]
        [DebuggerNonUserCode]
        public static List<DynFindCommand> GetCommandList()
        {
            return sGetCommandList();
        }

        private static List<DynFindCommand> sGetCommandList()
        {
            var result = new List<DynFindCommand>();

            InoRefData inoref = InoRefData.CreateFromFile(_DefaultFilePath);
            
            if (inoref == null)
            {
                // File not existing or not readable
                Logger.Error(NlsText.Get(NlsErr.FileInorefXmlNotFound, _DefaultFilePath), true);

                return result;
            }


            if (inoref.ListErrors != null && inoref.ListErrors.Count > 0)
            {
                string errors_list = "";
                foreach (string error in inoref.ListErrors)
                {
                    errors_list += error + "\n";
                }

                errors_list += NlsText.Get(inoref.ListErrors.Count == 1 ? NlsErr.SectionCannotBeUsed0
                                                                        : NlsErr.SectionsCannotBeUsed0,
                                           _DefaultFilePath);
                Logger.Error(NlsText.Get(NlsErr.FileInorefXmlCorrupt, "inoref.xml") + 
                    "\n" + errors_list, true);

                return result;
            }

            foreach (InoRefReference reference in inoref.ListReferences)
            {
                var command = new DynFindCommand();
                command.QueryName = reference.LogicName;
                command.LabelTitle = reference.Name;
                result.Add(command);
            }

            return result;
        }
    }
}
