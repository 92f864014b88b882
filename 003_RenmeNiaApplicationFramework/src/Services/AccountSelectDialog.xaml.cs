/*
 * Shows a modal list of accounts and returns the one the user picks in SelectedAccount, or null on
 * cancel. The constructor wraps each Account in an AccountNode, preselects the node whose Id
 * matches the current account, and then opens the dialog itself, so the caller reads
 * SelectedAccount once construction returns. OK refuses an account without valid licenses, but
 * only while some other listed account has them. Ctrl-modified clicks and key presses on items are
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Core.Logging;
using RenmeNia.Nls;
using RenmeNia.RestServices.SubscriptionClient.Classes;
using RenmeNia.Util.Help;
using RenmeNia.Windows;
using RenmeNia.Windows.Controls;
using RenmeNia.Windows.Controls.GlassWindow2;
using RenmeNia.Windows.StandardDialog;
using KeyboardHelper = RenmeNia.Util.KeyboardHelper;
using Msg = RenmeNia.Windows.StandardDialog.Msg;
using RadioButton = System.Windows.Controls.RadioButton;

namespace RenmeNia.ApplicationFramework.Services
{
    /// <summary>
    /// Interaktionslogik für AccountSelectDialog.xaml
    /// </summary>
    public partial class AccountSelectDialog : ModalDialog
    {
        /// <summary>
        /// Null after cancel, and also when the window is closed without OK, since only uxOK_Click
        /// assigns an account.
        /// </summary>
        internal Account SelectedAccount { get; private set; }

        /// <summary>
        /// True as soon as any bound node has valid licenses. An empty list gives false.
        /// </summary>
        private bool ExistAccountsWithValidLicenses
        {
            get
            {
                foreach (AccountNode node in uxList.Items)
                {
                    if (node.HasValidLicenses)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AccountSelectDialog(List<Account> accountList, Account actAccount)
        {
            InitializeComponent();
            ObservableCollection<AccountNode> accountNodeList = new ObservableCollection<AccountNode>();
            int index = 0;
            foreach (Account account in accountList)
            {
                // index is the count before this node is added, so a match on the third account
                // gives 2. With no match or a null actAccount, index stays 0 and the first item is
                // selected. If Ids repeat, the last match wins.
                if (actAccount != null && actAccount.Id.Equals(account.Id))
                {
                    index = accountNodeList.Count;
                }
                accountNodeList.Add(new AccountNode(account));
            }
            uxList.ItemsSource = accountNodeList;
            // This is set after ItemsSource so the index refers to the bound nodes.
            uxList.SelectedIndex = index;
            // This must be subscribed before ShowDialog, which blocks until the window closes.
            Loaded += WhenLoaded;
            ShowDialog();
        }

        private void WhenLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= WhenLoaded;
            // Focus goes to the container of item 0, not of the selected item. If that container
            // is not generated yet, the list itself gets focus.
            ListBoxItem item = (ListBoxItem)uxList.ItemContainerGenerator.ContainerFromIndex(0);
            if (item != null)
            {
                FocusHelper.Set(item);
            }
            else
            {
                FocusHelper.Set(uxList);
            }
        }

        private void ListViewItem_DoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The null event args are never read by uxOK_Click.
            uxOK_Click(sender, null);
        }

        private void uxOK_Click(object sender, RoutedEventArgs e)
        {
            AccountNode accountNode = (AccountNode)uxList.SelectedItem;
            // With nodes [licensed, unlicensed], choosing the second shows a warning and the
            // dialog stays open. If no node is licensed, any choice is accepted.
            if (!accountNode.HasValidLicenses && ExistAccountsWithValidLicenses)
            {
                Account account = accountNode.Account;
                string info;
                // The expired text is used only for innovator accounts that fail the validity
                // check. Every other unlicensed account gets the no-license text.
                if (SubscriptionService.IsInnovatorAccount(account) && !SubscriptionService.IsValidInnovatorAccount(account))
                {
                    info = NlsWin.SubscriptionLicenseExpired;
                }
                else
                {
                    info = NlsWin.SubscriptionNoLicense;
                }
                Msg.Warning(NlsDlg.TitleAttention, info);
                return;
            }

            SelectedAccount = accountNode.Account;
            Close();
        }

        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            SelectedAccount = null;
            Close();
        }

        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the preview event handled keeps Ctrl-clicks from reaching the list's own
            // selection handling.
            if (KeyboardHelper.IsCtrlKeyDown)
            {
                e.Handled = true;
            }
        }

        private void ListViewItem_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (KeyboardHelper.IsCtrlKeyDown)
            {
                e.Handled = true;
            }
        }

        private void uxList_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
