/*
 * Runs an engineering action through the external launcher "inojava.exe". A shared serializer
 * writes the action and the selected elements to an input file and returns that file's path. The
 * path is stored in the ActionInfo, and GetProgramArguments later passes it with the result file
 * and pipe as quoted switches. ReadOutputFile deserializes the result file: a negative exit value
 * raises an error, and otherwise every returned element that is an ADClientAble goes into the
 * result set.
 */
using System.Linq;

namespace RenmeNia.ApplicationFramework.ModelConfiguration.EngineeringActions
{
    #region EngineeringJava

    // ====================================================================================================
    // class EngineeringJava
    // ----------------------------------------------------------------------------------------------------
    // Java-Program-Actions
    // ====================================================================================================

    internal class EngineeringJava : EngineeringActionBase
    {
        #region Attributes

        /// <summary>
        /// QUOTES wraps every path and pipe value in GetProgramArguments, so a value containing
        /// spaces stays one argument.
        /// </summary>
        private const string QUOTES = "\"";
        private const string BLANK = " ";

        #endregion

        #region Construction/Destruction

        // ====================================================================================================
        // Construction

        internal EngineeringJava(Public.ModelDockSite site, API.icw2meta.MMMenuItem menuItem, API.srv.SrvContext context)
            : base(site, menuItem, context)
        {
        }

        #endregion

        #region Helpers

        // ====================================================================================================
        // WriteInputFile

        protected override void WriteInputFile(ActionInfo info, RenmeNia.Util.Public.ElementSet elSet)
        {
            // The serializer picks the file location itself, so the path is taken from its return
            // value; GetProgramArguments puts this path after -Xi, so the input file must be
            // written before the arguments are built.
            info.InputFilePath = API.util.EngineeringAction.SerializeActionToFile(this.Context as API.srv.excellence.ExcellenceModel, elSet.ToList<API.icw2elem.ELObject>(), info.Action);
        }

        // ====================================================================================================
        // ReadOutputFile

        protected override RenmeNia.Util.Public.ElementSet ReadOutputFile(string filePath)
        {
            API.srv.excellence.ExcellenceModel mdl = Context as API.srv.excellence.ExcellenceModel;
            // read result file
            int exitValue;
            System.Collections.Generic.IList<API.icw2elem.ELObject> elements;
            string exceptionMsg;

            // The fourth out value is discarded; only the exit value, the element list and the
            // exception message are used.
            API.util.EngineeringAction.DeserializeActionFromFile(mdl, filePath, out exitValue, out elements, out _, out exceptionMsg);

            // Only a negative exit value counts as failure; zero or positive values go on to
            // element reading, and the message read from the file is passed along with the
            // localized one.
            if (exitValue < 0)
            {
                throw GetException(Nls.NlsText.Get(Nls.NlsErr.ErrorReadingResultFileMsg, filePath), exceptionMsg);
            }

            RenmeNia.Util.Public.ElementSet retSet = new RenmeNia.Util.Public.ElementSet();

            // A missing element list is not an error and yields an empty set.
            if (elements == null)
            {
                return retSet;
            }
            
            foreach (API.icw2elem.ELObject obj in elements)
            {
                // Returned objects that are not ADClientAble are silently dropped.
                if (obj is API.icw2meta.ADClientAble)
                {
                    retSet.Add(obj as API.icw2meta.ADClientAble);
                }
            }

            return retSet;
        }

        // ====================================================================================================
        // GetProgramFile

        protected override string GetProgramFile(API.icw2meta.ARG_MMEvalAction action)
        {
            return @"inojava.exe";
        }

        // ====================================================================================================
        // GetProgramArguments

        protected override string GetProgramArguments(ActionInfo info)
        {
            // Example: input C:\t\in.xml, output C:\t\out.xml and pipe p1 give -Xi "C:\t\in.xml"
            // -Xo "C:\t\out.xml" -Xhidden -Xp "p1".
            string args = @"-Xi " + QUOTES + info.InputFilePath + QUOTES;
            if (!string.IsNullOrEmpty(info.OutputFilePath))
            {
                // -Xhidden is only added together with a result file; the pipe switch is
                // independent of both.
                args = args + @" -Xo " + QUOTES + info.OutputFilePath + QUOTES + @" -Xhidden";
            }
            if (!string.IsNullOrEmpty(info.Pipe))
            {
                args = args + @" -Xp " + QUOTES + info.Pipe + QUOTES;
            }
            return args;
        }

        #endregion
    }

    #endregion
}
