/*
 * Provides an abstract do-nothing implementation of IDialogService in which each member returns a
 * neutral value and has no side effects. None of these members is abstract or virtual, so a
 * subclass cannot override them.
 */
using RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs.FolderBrowse;
using RenmeNia.Util.MVVM.Dialog.Service.Complex.FrameworkDialogs.OpenFile;
using System.Collections.ObjectModel;
using System.Windows;
using Forms = System.Windows.Forms;

namespace RenmeNia.Util.MVVM.Dialog.Service.Complex
{
    abstract class IDialogServiceContract : IDialogService
    {
        public ReadOnlyCollection<FrameworkElement> Views
        {
            // Returns null rather than an empty collection.
            get { return null; }
        }

        public void Register(FrameworkElement view)
        {
        }

        public void Unregister(FrameworkElement view)
        {
        }

        /// <summary>
        /// Both ShowDialog overloads give null, the nullable result that carries no decision.
        /// </summary>
        public bool? ShowDialog(object ownerViewModel, object viewModel)
        {
            return null;
        }

        public bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window
        {
            return null;
        }

        public MessageBoxResult ShowMessageBox(object ownerViewModel, string messageBoxText, string caption,
            MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBoxResult.None;
        }


        /// <summary>
        /// The file and folder dialogs give DialogResult.None, meaning nothing was chosen.
        /// </summary>
        public Forms.DialogResult ShowOpenFileDialog(object ownerViewModel, IOpenFileDialog openFileDialog)
        {
            return Forms.DialogResult.None;
        }


        public Forms.DialogResult ShowFolderBrowserDialog(object ownerViewModel,
            IFolderBrowserDialog folderBrowserDialog)
        {
            return Forms.DialogResult.None;
        }
    }
}
