/*
 * Lets the user pick one of the given roles for the model shown by its file name, and preselects
 * the site's current login role. The constructor shows the dialog itself, with the cursor locked,
 * and returns only after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.util;
using RenmeNia.ApplicationFramework.Public;
using RenmeNia.Util.Help;
using RenmeNia.Util.Windows;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.StandardDialog;

namespace RenmeNia.Dialog.Public.Login
{
    public partial class LocalModelLoginWindow : ModalDialog
    {
        private readonly ModelDockSite _site;

        public LocalModelLoginWindow(ModelDockSite site, List<ADUsrRole> roles)
        {
            InitializeComponent();

            this.uxModel.Text = site.Model.Name + ".inomdl";
            this._site = site;

            HelpStarter.CreateHelpStarter(this, "DLG_LOGIN_MODEL");

            var rli = new List<RoleItem>();
            int i = default(int);
            foreach (var role in roles)
            {
                rli.Add(new RoleItem(role.Name));
                if (role.Name.Equals(site.Login.RoleName))
                {
                    // Items are added in the same order as roles, so this index also points into
                    // the list. If no name matches, index 0 stays selected, and if names repeat,
                    // the last match wins.
                    i = roles.IndexOf(role);
                }
            }
            this.uxRoleName.ItemsSource = rli;
            this.uxRoleName.SelectedIndex = i;
            FocusHelper.Set(this.uxRoleName);

            MouseCursor.SetCursorLock(true);
            this.ShowDialog();
            MouseCursor.SetCursorLock(false);
        }

        private void Login_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var role = ((RoleItem)this.uxRoleName.SelectedItem).NodeName;
                if (!this._site.Login.RoleName.Equals(role))
                {
                    var msg = ModelOperation.SwitchRole(role);
                    // An error text from the role switch is shown, but the dialog still closes
                    // with a true result. Only a thrown exception keeps the window open.
                    if (msg != null)
                    {
                        Msg.Error(msg);
                    }
                }
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Msg.Error(ex.Message);
            }
        }
    }
}
