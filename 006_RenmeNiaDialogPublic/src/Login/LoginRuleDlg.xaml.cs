/*
 * Shows a modal dialog listing each user who has a model login name, together with the roles that
 * user holds in the current model. The list can be filtered by text, is sorted by display name,
 * remembers its column order and can be exported as CSV. On load it builds a comma-joined list of
 * all model roles and fills the rule list once from the license server's users. A user holding as
 * many roles as the model has is shown as "*". Each filter change re-filters that cached list. The
 * column order is read from an XML config file when the dialog is built and written back on
 * closing. The static ExportCsv builds the same rules for any model and writes a
 * semicolon-separated file.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using RenmeNia.API.client;
using RenmeNia.ApplicationFramework.Proc;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Help;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.Controls.ExtDataGrid;
using RenmeNia.Windows.SplashScreen;

namespace RenmeNia.Dialog.Public.Login
{
    public partial class LoginRuleDlg : ModalDialog, IFilterControl
    {
        /// <summary>
        /// One row of the dialog and of the export. Roles is either "*" or a comma-joined role
        /// list; the other fields come from the license server user.
        /// </summary>
        public class MultiRoleUserConfRule
        {
            public string Roles { get; set; }        // multiple comma deparated values in one string cell	
            public string Name { get; set; }       // system login name	
            public string Domain { get; }     // same for all rules of one user set	
            public string DisplayName { get; } // user rule login name	

            internal MultiRoleUserConfRule(string roles, string name, string domain, string displayName)
            {
                Name = name;
                Roles = roles;
                Domain = domain;
                DisplayName = displayName;
            }
        }

        #region Private Fields

        private const string HelpTopic = "DLG_AUTHORIZED_USERS";
        private const string IniFileName = "InnoAdministration.xml";
        /// <summary>
        /// The saved order lives at root, then this dialog node, then the table node, then the
        /// Columns element, which carries an Order attribute.
        /// </summary>
        private const string ConfigFile_NodeName = "BackstageLoginRuleDlg";
        private const string ConfigFile_Tag = "LoginRuleTable";
        private const string XmlTag_Columns = "Columns";
        private const string XmlTag_Order = "Order";

        /// <summary>
        /// All roles of the current model, filled on load. Its count is the threshold at which a
        /// user's roles are shown as "*".
        /// </summary>
        private List<ARG_ADUsrRoleInfo> _roleInfoList;
        /// <summary>
        /// The unfiltered rules. They are collected on the first SetRuleList only, then reused for
        /// every filter change and for the export button.
        /// </summary>
        private readonly List<MultiRoleUserConfRule> _ruleList = new List<MultiRoleUserConfRule>();

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The column order is applied before the dialog is shown. Saving is hooked to Closing, so
        /// it happens on every close.
        /// </summary>
        public LoginRuleDlg()
        {
            InitializeComponent();
            HelpStarter.CreateHelpStarter(this, HelpTopic);
            LoadColumnOrder();
            Loaded += OnLoaded;
            Closing += OnClosing;
        }

        #endregion Constructor

        #region Private Methods

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // The handler detaches itself, so the role text, rule list and sorting are set up only
            // once.
            Loaded -= OnLoaded;

            // MultiRole user management is a feature, that must be licensed
            if (LicenseManager.IsDemo() || !LicenseManager.Instance.IsRegistrated || !LicenseManager.Instance.HasUserUserRight)
                BtnUserConf.Visibility = Visibility.Collapsed;

            // Joins role names with a comma and a space; for example, Admin and Reader become
            // "Admin, Reader".
            string roleList = "";
            _roleInfoList = Ino.Model.AsExcellenceModel.ModelRoot.GetListRole();
            foreach (ARG_ADUsrRoleInfo roleInfo in _roleInfoList)
            {
                if (roleList.Length > 0)
                    roleList += ", ";

                roleList += roleInfo.Role.Name;
            }
            uxKnownRoles.Text = roleList;

            // Setting a textblock does not allow to wrap a too long string which makes
            // the dialog grow to a width of about 2000 pixels. To make it possible for
            // a user to see the whole list of roles, a tooltip is added here 
            uxKnownRoles.SetValue(ActiproSoftware.Windows.Controls.Ribbon.UI.ScreenTipService.ScreenTipDescriptionProperty, roleList);

            // The rule list must come first, because SetSorting returns early while ItemsSource is
            // null.
            SetRuleList();
            SetSorting();

            // init selected row
            uxRuleList.SelectedIndex = 0;
            // init focus
            uxFilter.SetFocus();
        }

        private void OnClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            SaveColumnOrder();
        }

        /// <summary>
        /// On the first call, this skips users without a model login name and users whose role list
        /// is null. A user is stored as "*" when their role count equals the model's role count.
        /// Otherwise the roles are joined with a comma and no space. Users with no roles are
        /// dropped. With three model roles, a user with all three becomes "*", and one with Reader
        /// and Writer becomes "Reader,Writer".
        /// </summary>
        private void SetRuleList()
        {
            if (_ruleList.Count == 0)
            {
                // this is the first start of the dialog. we have to collect
                // all The account's authorized users and their assigned roles
                foreach (InoUser user in Ino.Model.Server.LicenseServer.GetUserList())
                {
                    if (string.IsNullOrEmpty(user.ModelLoginName))
                        continue;

                    string login;
                    List<string> roles = Ino.Model.GetUserRoleList(user, out login);
                    if (roles == null)
                        continue;

                    if (roles.Count == _roleInfoList.Count)    // Roles = "*"
                    {
                        _ruleList.Add(new MultiRoleUserConfRule("*", user.SystemLoginName, user.Domain, user.ModelLoginName));
                    }
                    else
                    {
                        string roleList = "";
                        foreach (string role in roles)
                        {
                            if (roleList.Length > 0)
                                roleList += ",";

                            roleList += role;
                        }
                        if (roleList.Length > 0)
                            _ruleList.Add(new MultiRoleUserConfRule(roleList, user.SystemLoginName, user.Domain, user.ModelLoginName));
                    }
                }
            }

            // A rule is kept when any of its four fields matches the filter. ItemsSource gets a
            // new list, and the filter control is told the shown count and the total count.
            List<MultiRoleUserConfRule> roleRuleList = new List<MultiRoleUserConfRule>();
            foreach (MultiRoleUserConfRule rule in _ruleList)
            {
                if (uxFilter.Matches(rule.Roles) || uxFilter.Matches(rule.Domain) || uxFilter.Matches(rule.DisplayName) || uxFilter.Matches(rule.Name))
                {
                    roleRuleList.Add(rule);
                }
            }
            uxRuleList.ItemsSource = roleRuleList;
            uxFilter.Update(roleRuleList.Count, _ruleList.Count, 0);
        }

        /// <summary>
        /// Marks the DisplayName column as sorted ascending and clears and replaces the sort of the
        /// current ItemsSource's default view to match. Both use the same property name, so the
        /// column header and the actual order agree.
        /// </summary>
        private void SetSorting()
        {
            if (uxRuleList.ItemsSource == null)
                return;

            string propertyName = nameof(MultiRoleUserConfRule.DisplayName);
            foreach (var column in uxRuleList.Columns)
            {
                if (column.SortMemberPath.Equals(propertyName))
                {
                    column.SortDirection = System.ComponentModel.ListSortDirection.Ascending;
                    break;
                }
            }

            var defaultView = System.Windows.Data.CollectionViewSource.GetDefaultView(uxRuleList.ItemsSource);
            // Clearing makes sure, no other sorting exists that may conflict with the expected display
            defaultView.SortDescriptions.Clear();
            defaultView.SortDescriptions.Add(new System.ComponentModel.SortDescription(propertyName, System.ComponentModel.ListSortDirection.Ascending));
            defaultView.Refresh();
        }

        #endregion Private Methods

        #region IFilterControl Members

        string IFilterControl.FilterText { get; set; }

        /// <summary>
        /// Re-filters the cached rules without asking the server again.
        /// </summary>
        void IFilterControl.FilterTextChanged(string name)
        {
            SetRuleList();
        }

        void IFilterControl.FocusFilter()
        {
            uxFilter.SetFocus();
        }

        #endregion

        #region EventHandler

        private void OpenUserManagement_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts the administration program with an argument asking it to show users. The
                // using block disposes the process wrapper once Start returns. Failures go to the
                // framework handler.
                using (InoProcess process = new InoProcess("InnoAdministration", "RenmeNia.showusers=true"))
                {
                    process.Start();
                }
            }
            catch (Exception exc)
            {
                FrameworkManager.HandleException(exc, exc.Message);
            }
        }

        // 1. Load the last saved column order
        private void LoadColumnOrder()
        {
            // Reads Order from the first Columns element under the first table node under the
            // first dialog node. When the attribute is missing, it defaults to "0123".
            string fileName = ConfigFile.GetPath(IniFileName);
            try
            {
                ConfigFile configFile = new ConfigFile(fileName);
                if (configFile.Root == null)
                    return;

                // we are working on xml objects all the time
                XmlNodeList xmlNodeList = configFile.Root.GetElementsByTagName(ConfigFile_NodeName);
                if (xmlNodeList.Count <= 0) return;

                // get the dialog node element only if any is defined
                XmlElement functionNodeElement = (XmlElement)xmlNodeList[0];
                if (functionNodeElement == null)
                    return;

                xmlNodeList = functionNodeElement.GetElementsByTagName(ConfigFile_Tag);
                if (xmlNodeList.Count <= 0) return;

                // get the table node element only if any is defined
                XmlElement tableNodeElement = (XmlElement)xmlNodeList[0];
                if (tableNodeElement == null)
                    return;

                xmlNodeList = tableNodeElement.GetElementsByTagName(XmlTag_Columns);
                if (xmlNodeList.Count <= 0) return;

                string readOrder = XmlHelper.GetXmlAttributeValue(xmlNodeList[0], XmlTag_Order, "0123");
                // Each digit is a display index for Name, Domain, DisplayName and Roles in that
                // order; for example, "2013" puts Domain first, then DisplayName, Name and Roles.
                // A repeated digit leaves an index unfilled, so the loop throws at it and the
                // error is logged. A non-digit fails in int.Parse and is also logged.
                if (readOrder.Length == 4)
                {
                    Dictionary<int, DataGridColumn> orderedColumns = new Dictionary<int, DataGridColumn>();
                    orderedColumns[int.Parse(readOrder.Substring(0, 1))] = ColumnName;        // Name
                    orderedColumns[int.Parse(readOrder.Substring(1, 1))] = ColumnDomain;      // Domain
                    orderedColumns[int.Parse(readOrder.Substring(2, 1))] = ColumnDisplayName; // DisplayName
                    orderedColumns[int.Parse(readOrder.Substring(3, 1))] = ColumnRoles;       // Roles

                    for (int ix = 0; ix < 4; ix++)
                    {
                        orderedColumns[ix].DisplayIndex = ix;
                    }
                }
            }
            catch (Exception exc)
            {
                RenmeNia.Util.Log.ReadingIniFileErrorOut(fileName, exc);
            }
        }

        // 2. Save the last column order. 
        private void SaveColumnOrder()
        {
            // Removes the first element found with the dialog node's name, then rebuilds the node
            // path, so the file keeps a single saved order. Other content in the file is written
            // back with it. Errors are logged with the same routine used for reading.
            string fileName = ConfigFile.GetPath(IniFileName);
            try
            {
                // read the file and convert it to ConfigFile object obj
                ConfigFile configFile = new ConfigFile(fileName);
                if (configFile.Root != null)
                {
                    XmlNodeList xmlNodeList = configFile.Root.GetElementsByTagName(ConfigFile_NodeName);
                    foreach (XmlNode node in xmlNodeList)
                    {
                        if (node is XmlElement)
                        {
                            configFile.Root.RemoveChild(node);
                            break;
                        }
                    }
                }
                else
                {
                    configFile = new ConfigFile();
                }

                XmlElement columnsElement = XmlHelper.CreateXmlElement(
                        XmlHelper.CreateXmlElement(
                            XmlHelper.CreateXmlElement(configFile.Root, ConfigFile_NodeName), ConfigFile_Tag), XmlTag_Columns);

                // Concatenates the four display indices in a fixed field order; for example, Name
                // 2, Domain 0, DisplayName 1 and Roles 3 give "2013", which LoadColumnOrder reads
                // back.
                string order = ColumnName.DisplayIndex.ToString() + ColumnDomain.DisplayIndex.ToString() +
                               ColumnDisplayName.DisplayIndex.ToString() + ColumnRoles.DisplayIndex.ToString();

                XmlHelper.CreateXmlAttribute(columnsElement, XmlTag_Order, order);

                configFile.Write(fileName);
            }
            catch (Exception exc)
            {
                RenmeNia.Util.Log.ReadingIniFileErrorOut(fileName, exc);
            }
        }

        #endregion EventHandler

        #region Export as CSV

        private void ExportCsv_OnClick(object sender, RoutedEventArgs e)
        {
            // Exports the full cached list, not just the rows the filter currently shows.
            ExportCsv(Ino.Model, _ruleList);
        }

        /// <summary>
        /// Export the rule set 
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ruleList"></param>
        /// <param name="fileName"></param>
        private static void ExportCsv(API.srv.Model model, List<MultiRoleUserConfRule> ruleList, string fileName = null)
        {
            // Without a file name, a save dialog opens in the saved "LoginRules" folder, or in the
            // Personal folder when none is saved. The chosen folder is saved for next time.
            // Cancelling writes nothing.
            if (fileName == null)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog
                {
                FileName = Nls.NlsText.Get(Nls.NlsDlg.FileNameAuthorizedUsers , model.AsExcellenceModel.ModelRoot.DisplayName),
                DefaultExt = "csv",
                Filter = "csv|*.csv",
                InitialDirectory = ConfigFile.LoadPath("LoginRules", System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)),
                };

                if (dlg.ShowDialog() == true)
                {
                    fileName = dlg.FileName;
                    ConfigFile.SavePath("LoginRules", Path.GetDirectoryName(dlg.FileName));
                }
                else
                    return;
            }

            // FileMode.Create overwrites an existing file. UTF8Encoding built with no arguments
            // writes no byte-order mark.
            var sw = new StreamWriter(new FileStream(fileName, FileMode.Create), new System.Text.UTF8Encoding());
            
            // The header columns follow the same order as each data line: name, domain, user name
            // in the model, roles.
            StringBuilder header = new StringBuilder();
            AddCsvValue(NlsDlg.UserConfig_Name, header);
            AddCsvValue(NlsDlg.UserConfig_Domain, header);
            AddCsvValue(NlsDlg.UserConfig_UserNameInModel, header);
            AddCsvValue(NlsDlg.UserConfig_Role, header);
            sw.WriteLine(header.ToString());

            foreach (MultiRoleUserConfRule rule in ruleList)
            {
                StringBuilder line = new StringBuilder();
                AddCsvValue(rule.Name, line);
                AddCsvValue(rule.Domain, line);
                AddCsvValue(rule.DisplayName, line);
                AddCsvValue(rule.Roles, line);
                sw.WriteLine(line.ToString());
            }
            sw.Close();
        }

        /// <summary>
        /// Puts a semicolon before every value except the first, and writes null as a single space.
        /// Values are not quoted, so "Reader,Writer" stays one field because the separator is a
        /// semicolon.
        /// </summary>
        private static void AddCsvValue(object value, StringBuilder line)
        {
            if (line.Length > 0)
                line.Append(";");

            if (value != null)
                line.Append(value);
            else
                line.Append(" ");
        }

        /// <summary>
        /// Builds the rules fresh from the given model's server with no dialog and no filter, then
        /// writes them. A null file name opens the save dialog.
        /// </summary>
        public static void ExportCsv(API.srv.Model model, string fileName = null)
        {
            List<MultiRoleUserConfRule> ruleList = GetRuleListForExport(model);
            ExportCsv(model, ruleList, fileName);
        }

        /// <summary>
        /// Uses the same rules as SetRuleList, but for the given model and without caching. Roles
        /// become "*" when the user's role count equals that model's role count.
        /// </summary>
        private static List<MultiRoleUserConfRule> GetRuleListForExport(API.srv.Model model)
        {
            List<MultiRoleUserConfRule> ruleList = new List<MultiRoleUserConfRule>();
            List<ARG_ADUsrRoleInfo> roleInfoList = model.AsExcellenceModel.ModelRoot.GetListRole();
            // we have to collect all The account's authorized users and their assigned roles
            foreach (InoUser user in model.Server.LicenseServer.GetUserList())
            {
                if (string.IsNullOrEmpty(user.ModelLoginName))
                    continue;

                List<string> roles = model.GetUserRoleList(user, out string login);
                if (roles == null)
                    continue;

                if (roles.Count == roleInfoList.Count)    // Roles = "*"
                {
                    ruleList.Add(new MultiRoleUserConfRule("*", user.SystemLoginName, user.Domain, user.ModelLoginName));
                }
                else
                {
                    string roleList = "";
                    foreach (string role in roles)
                    {
                        if (roleList.Length > 0)
                            roleList += ",";

                        roleList += role;
                    }
                    if (roleList.Length > 0)
                        ruleList.Add(new MultiRoleUserConfRule(roleList, user.SystemLoginName, user.Domain, user.ModelLoginName));
                }
            }
            return ruleList;
        }
        #endregion
    }
}
