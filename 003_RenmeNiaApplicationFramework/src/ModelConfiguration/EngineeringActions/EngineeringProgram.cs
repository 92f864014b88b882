/*
 * Runs an engineering action as an external program named by the action's StrExec, exchanging data
 * with it through XML files. WriteInputFile builds a ClientContext document describing the current
 * process, the login, the license and repository servers, the model and the selected elements.
 * Each element is written as a "(class,clientId)" key by FromElement, and ReadOutputFile resolves
 * the keys in the program's result file back to model elements through ToElement.
 * GetProgramArguments passes the input and result paths as quoted key=value arguments, followed by
 * the action's own arguments. Any failure while writing or reading is rethrown through
 * GetException, carrying a localized message with the file path plus the original message.
 */
using System;
using System.Xml;

using System.Diagnostics;

using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.impl;
using RenmeNia.API.srv;
using RenmeNia.API.srv.excellence;
using RenmeNia.API.util;

using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;


using System.Text.RegularExpressions;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.EngineeringActions
{
    #region EngineeringProgram

    // ====================================================================================================
    // class EngineeringProgram
    // ====================================================================================================

    internal class EngineeringProgram : EngineeringActionBase
    {
        #region Construction/Destruction

        // ====================================================================================================
        // Construction

        internal EngineeringProgram(Public.ModelDockSite site, API.icw2meta.MMMenuItem menuItem, API.srv.SrvContext context)
            : base(site, menuItem, context)
        {
        }

        #endregion

        #region Helpers

        // ====================================================================================================
        // GetProgramFile

        protected override string GetProgramFile(ARG_MMEvalAction action)
        {
            // A null StrExec yields a null program file. Variables are expanded first, so doubled
            // backslashes that come from the expansion are collapsed too: C:\\tools\\run.exe
            // becomes C:\tools\run.exe. A UNC path keeps its leading double backslash, so both
            // \\srv\tools\run.exe and \\\\srv\\tools\\run.exe become \\srv\tools\run.exe.
            string file = action.StrExec;
            file = file != null ? RegistryManager.ExpandVariables(file) : null;
            bool isUnc = file != null && file.StartsWith(@"\\");
            file = file?.Replace(@"\\", @"\");
            // The UNC check was made before collapsing, so if collapsing reduced the leading pair
            // to one backslash, the missing one is put back here.
            if (isUnc && !file.StartsWith(@"\\"))
                file = @"\" + file;
            return file;
        }

        // ====================================================================================================
        // GetProgramArguments

        protected override string GetProgramArguments(ActionInfo info)
        {
            const string QUOTES = "\"";
            const string BLANK = " ";
            // The whole key=value pair is quoted, so the program gets
            // "RenmeNia.Program.InputFile=C:\tmp\in.xml" as one argument even when the
            // path has spaces.
            string args = QUOTES + "RenmeNia.Program.InputFile=" + info.InputFilePath + QUOTES;
            // The result file argument only appears when an output path is set, so a program run
            // without a result file gets only the input argument.
            if (!string.IsNullOrEmpty(info.OutputFilePath))
            {
                args = args + BLANK + QUOTES + "RenmeNia.Program.ResultFile=" + info.OutputFilePath + QUOTES;
            }
            if (!string.IsNullOrEmpty(info.ActionArguments))
            {
                // The action's own arguments are appended unquoted, and line breaks become blanks,
                // so "-a 1\n-b 2" is passed as -a 1 -b 2 on one command line.
                args = args + BLANK + info.ActionArguments.Replace("\n", BLANK);
            }
            return args;
        }

        // ====================================================================================================
        // WriteInputFile

        protected override void WriteInputFile(ActionInfo info, RenmeNia.Util.Public.ElementSet elSet)
        {
            try
            {
                // The path is assigned before any XML is built, so the catch block can name it in
                // its message.
                info.InputFilePath = FileHelper.GetInoTmpFileName(InoTmpSubDir.Evaluator);

                // XML-Document 

                XmlDocument xmlInp = new XmlDocument();

                // XmlDocument.Save uses the encoding declared here, so the file is written as
                // ISO-8859-1 rather than the default UTF-8.
                XmlNode xmlDef = xmlInp.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                xmlInp.AppendChild(xmlDef);

                // <ClientContext>

                XmlElement el0 = XmlHelper.CreateXmlElement(xmlInp, "ClientContext");
                // The current process supplies the pid written on InoProgram, along with the host,
                // the user and the assembly version.
                Process proc = Process.GetCurrentProcess();

                // <InoProgram>

                XmlElement el1 = XmlHelper.CreateXmlElement(el0, "InoProgram");
                XmlHelper.CreateXmlAttribute(el1, "pid", (long)proc.Id);
                XmlHelper.CreateXmlAttribute(el1, "lockedMask", string.Empty);
                XmlHelper.CreateXmlAttribute(el1, "version", AssemblyVersionInfo.ShortInfo);
                XmlHelper.CreateXmlAttribute(el1, "host", SystemUtils.FQHostName);
                XmlHelper.CreateXmlAttribute(el1, "user", System.Environment.UserName);
                XmlHelper.CreateXmlAttribute(el1, "prog", 120L);

                // <Login>

                ADLogin login = Context.Login.AsExcellence.LoginId;
                ADLoginAble user = login.LoginAble;

                XmlElement el2 = XmlHelper.CreateXmlElement(el0, "Login");
                XmlHelper.CreateXmlAttribute(el2, "name", (user as ELElement).DisplayName);
                // The role attribute is omitted when the login has no role name.
                if (login.RoleName != null)
                {
                    XmlHelper.CreateXmlAttribute(el2, "role", login.RoleName);
                }
                // The login type is coded as user 1, guest 2 and admin 3; any other kind of login
                // gets no type attribute.
                if (user is ADMdlUser)
                {
                    XmlHelper.CreateXmlAttribute(el2, "type", 1L);
                }
                else if (user is ADMdlAdmin)
                {
                    XmlHelper.CreateXmlAttribute(el2, "type", 3L);
                }
                else if (user is ADMdlGuest)
                {
                    XmlHelper.CreateXmlAttribute(el2, "type", 2L);
                }

                // <LicenseServer>

                XmlElement el3 = XmlHelper.CreateXmlElement(el0, "LicenseServer");
                // The license server host and port come from RegistryManager, and the port is
                // written as a number.
                XmlHelper.CreateXmlAttribute(el3, "host", RegistryManager.INOHOSTNAME);
                XmlHelper.CreateXmlAttribute(el3, "port", (long)RegistryManager.INOHOSTPORT);

                // <RepositoryServer>

                XmlElement el4 = XmlHelper.CreateXmlElement(el0, "RepositoryServer");
                // Context is used as a Model here for the repository server name and, below, the
                // model name and type.
                XmlHelper.CreateXmlAttribute(el4, "name", (Context as Model).Server.Name);

                // <Model>

                XmlElement el5 = XmlHelper.CreateXmlElement(el0, "Model");
                XmlHelper.CreateXmlAttribute(el5, "name", (Context as Model).Name);
                XmlHelper.CreateXmlAttribute(el5, "type", (long) (Context as Model).ModelType);

                // <Selection>

                XmlElement el6 = XmlHelper.CreateXmlElement(el0, "Selection");
                // Each selected element is written as an Element whose id is the FromElement key,
                // for example "(Process,42)", which ReadOutputFile can turn back into the element.
                foreach (API.icw2meta.ADClientAble obj in elSet)
                {
                    XmlElement xe = XmlHelper.CreateXmlElement(el6, "Element");
                    XmlHelper.CreateXmlAttribute(xe, "id", FromElement(obj));
                }
                // The document is saved only after all elements are built, and any exception
                // raised up to here is wrapped with the input path.
                xmlInp.Save(info.InputFilePath);
            }
            catch (Exception e)
            {
                throw GetException(Nls.NlsText.Get(Nls.NlsErr.ErrorWritingInputFileMsg, info.InputFilePath), e.Message);
            }
        }

        // ====================================================================================================
        // ReadOutputFile

        protected override RenmeNia.Util.Public.ElementSet ReadOutputFile(string filePath)
        {
            RenmeNia.Util.Public.ElementSet retSet = new RenmeNia.Util.Public.ElementSet();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(filePath);

                // <Result>

                XmlElement el0 = XmlHelper.GetXmlElement(xmlDoc, "Result");
                // A result file without a Result element is not treated as failure and returns an
                // empty set.
                if (el0 != null)
                {
                    XmlAttribute attr = XmlHelper.GetXmlAttribute(el0, "execution");
                    // Execution must be exactly "success"; a missing or different value throws,
                    // and the catch block below wraps it with the result path.
                    if (attr == null || attr.Value != "success")
                    {
                        throw new Exception(NlsErr.ActionExecutionFailed);
                    }

                    // <Selection>

                    XmlElement el1 = XmlHelper.GetXmlElement(el0, "Selection");
                    if (el1 != null)
                    {
                        // GetElementsByTagName finds Element nodes at any depth below Selection,
                        // not only direct children.
                        foreach (XmlElement xe in el1.GetElementsByTagName("Element"))
                        {
                            attr = XmlHelper.GetXmlAttribute(xe, "id");
                            if (attr != null)
                            {
                                // Ids that are missing or cannot be resolved are skipped, so the
                                // result set holds only the elements that were found.
                                API.icw2elem.ELElement el = ToElement(Site.Model, attr.Value);
                                if (el != null)
                                {
                                    retSet.Add(el as API.icw2meta.ADClientAble);
                                }
                            }
                        }
                    }
                }
                return retSet;
            }
            catch (Exception e)
            {
                throw GetException(Nls.NlsText.Get(Nls.NlsErr.ErrorReadingResultFileMsg, filePath), e.Message);
            }
        }

        #endregion

        #region HelperFunctions

        /// <summary>
        /// Convert element to rsKey.
        /// </summary>
        public static string FromElement(ELElement el)
        {
            // Example: an element of class Process with ClientId 42 gives "(Process,42)", which
            // ToElement parses back.
            string key = el.ClientId.ToString();
            string className = el.GetOclClass().Name;
            return "(" + className + "," + key + ")";
        }

        /// <summary>
        /// Convert rsKey to element.
        /// Return null on error.
        /// </summary>
        /// <param name="mdl">Model</param>
        /// <param name="id">row set key</param>
        public static ELElement ToElement(Model mdl, string id)
        {
            try
            {
                // The greedy class group takes everything up to the last comma that is followed by
                // digits and a closing parenthesis, so "(A,B,7)" gives class "A,B" and id 7; the
                // pattern is not anchored, so text around the key is ignored.
                Regex rexParts = new Regex(@"\((.+),([0-9]+)\)", RegexOptions.IgnoreCase);
                Match m = rexParts.Match(id);
                // When the pattern does not match, both groups are empty strings.
                string cls = m.Groups[1].ToString();
                string clientid = m.Groups[2].ToString();
                Type typeOfType = M2TypeHelper.GetTypeOf(M2TypeHelper.GetVOclOf(cls));
                // With an empty or out-of-range id, int.Parse throws, and so does any lookup step
                // that fails; the catch below turns every such exception into null.
                return ADModelHelper.GetFindElementById(mdl, typeOfType, int.Parse(clientid)) as ELElement;
            }
            catch (Exception)
            {
                return null;
            }
        }


        #endregion
    }

    #endregion
}
