/*
 * Helpers for command entries whose identification strings hold newline-separated parts: a name
 * with an optional tab-separated hint, an icon path, and extra info. The helpers load and cache
 * these icons and read counts from a CmdInfo passed as the command parameter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using RenmeNia.API.icw2class;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Util.Public;
using RenmeNia.Util.Server.Intellisense;
using RenmeNia.IconLibrary;
using System;
using RenmeNia.Core;
using System.Windows;

namespace RenmeNia.Util.Server
{
    public static class UndoUtils
    {
        /// <summary>
        /// Cache keyed by icon string for the life of the process; the fallback result is cached
        /// too, so each icon string is resolved only once.
        /// </summary>
        static readonly Dictionary<string, BitmapImage> BitmapDict = new Dictionary<string, BitmapImage>();

        private static char DELIMITER = '\n';

        public static int GetRepeatCount(object cmdParameter)
        {
            // A parameter that is not a CmdInfo, including null, counts as one repetition; a
            // CmdInfo built with the list constructor reports 0.
            return (cmdParameter as UndoUtils.CmdInfo)?.RepeatCount ?? 1;
        }

        public static int GetClientCount(object cmdParameter)
        {
            var clientCommandInfo = cmdParameter as UndoUtils.CmdInfo;
            // Gives 0 for null or any parameter that is not a CmdInfo.
            return clientCommandInfo?.ClientCmdCount ?? 0;
        }

        public static BitmapImage GetBitmapFromCommandIdentifikation(string cmdIdent)
        {
            // $WHATEVER\nC:\inno5176\Client\exec\..\Batch\..\img\scope\icon\16-16\visi_both.gif    - example
            string[] entries = cmdIdent.Split(DELIMITER);
            // Only a string with exactly three parts carries an icon, in its middle part:
            // "Name\nicon.gif\nInfo" gives "icon.gif", while "Name" alone gives null.
            string iconName = entries.Length == 3? entries[1] : null;

            // this can happen, in case non-client commands are undone (e.g. directly run from SQL)
            if (iconName == null)
                return null;

            if (!BitmapDict.ContainsKey(iconName))
            {
                // The icon string is first tried as an absolute URI, which a full file path
                // satisfies; if that throws, it is looked up as a small icon by name.
                try
                {
                    BitmapDict[iconName] = new BitmapImage(new Uri(iconName));
                }
                catch
                {
                    BitmapDict[iconName] = IconLoader.Instance.GetSmallIcon(iconName);
                }
            }

            return BitmapDict[iconName];
        }


        public static string GetCommandNameFromCommandIdentifikation(string cmdIdent)
        {
            // $KEY	$HINT\nC:\inno5176\Client\exec\..\Batch\..\img\scope\icon\16-16\visi_both.gif    - example
            return cmdIdent.Split(DELIMITER)[0].Split('\t')[0];
        }

        public static string GetCommandInfoFromCommandIdentifikation(string cmdIdent)
        {
            string[] entries = cmdIdent.Split(DELIMITER);

            // Without three parts only the first part is returned; with three, the first and third
            // are joined with no separator, so "A\nicon\nB" gives "AB".
            if (entries.Length != 3)
                return entries[0];

            return entries[0] + entries[2];
        }

        /// <summary>
        /// The list constructor turns a null list into an empty one, derives ClientCmdCount from it
        /// and leaves RepeatCount at 0. The count constructor stores both counts directly, with no
        /// names, and sets ShowClientCommandsOnly.
        /// </summary>
        public class CmdInfo
        {
            public int ClientCmdCount { get; }
            public int RepeatCount { get; }
            public bool ShowClientCommandsOnly { get; }
            public List<string> ClientCommandNames { get; }
            public CmdInfo(List<string> clientCommandNames, bool showClientCommandsOnly = false)
            {
                this.ClientCommandNames = clientCommandNames ?? new List<string>();
                this.ShowClientCommandsOnly = showClientCommandsOnly;
                this.ClientCmdCount = this.ClientCommandNames.Count;
            }
            public CmdInfo(int cltCmdCnt, int repeatCnt)
            {
                this.ClientCommandNames = new List<string>();
                this.ShowClientCommandsOnly = true;
                this.ClientCmdCount = cltCmdCnt;
                this.RepeatCount = repeatCnt;
            }
        }
    }
}
