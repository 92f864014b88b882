/*
 * Shows a modal result window for an export, import or other command. Static entry points build
 * one instance with a header, an optional summary, an optional link to a file or folder, optional
 * expandable details and an optional extra button, then block in ShowDialog. The private
 * constructor sets the owner, hooks Closing, binds the window to itself, sizes it by summary
 * length, and takes icon and title from the result type and the command. Two static fields shared
 * by every instance hold the last command and its size at close, so a later dialog for an equal
 * command reopens at that width and at least that height. The expander handlers switch between a
 * remembered collapsed height and a remembered expanded height.
 */
using RenmeNia.Nls;
using RenmeNia.Util;
using RenmeNia.Util.Public;
using RenmeNia.Util.RegistryManager;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using RenmeNia.Windows.Controls;

namespace RenmeNia.Windows.StandardDialog
{
    public partial class ResultDlg : ModalDialog, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Callback for the optional extra button; assigned only when a callback is passed, and run
        /// by UxShowResult_OnClick.
        /// </summary>
        private readonly Action _btnCb;
        private string _dialogTitle = "";
        private string _dialogHeader;
        private string _detailsText;
        private string _summaryText;
        private string _link;
        private ImageSource _titleImage;
        /// <summary>
        /// Row of uxGrid that holds the expander; the expand and collapse handlers change this
        /// row's height, so it must point at that row.
        /// </summary>
        private const int EXPANDER_ROW_INDEX = 5;
        /// <summary>
        /// ActualHeight taken just before the last collapse, which is the expanded height; it stays
        /// -1 until the first collapse, so the first expand adds a fixed 200.
        /// </summary>
        private double _expandedDlgHeight = -1;
        /// <summary>
        /// ActualHeight taken just before the last expand; collapsing shrinks back to it.
        /// </summary>
        private double _collapsedDlgHeight = -1;

        #endregion

        #region Properties

        /// <summary>
        /// Each property setter raises PropertyChanged, so bindings against DataContext = this
        /// refresh when the constructor fills the values.
        /// </summary>
        public string DialogTitle
        {
            get => _dialogTitle;
            set
            {
                _dialogTitle = value;
                OnPropertyChanged("DialogTitle");
            }
        }

        public string DialogHeader
        {
            get => _dialogHeader;
            set
            {
                _dialogHeader = value;
                OnPropertyChanged("DialogHeader");
            }
        }

        public string SummaryText
        {
            get => _summaryText;
            set
            {
                _summaryText = value;
                OnPropertyChanged("SummaryText");
            }
        }

        public string DetailsText
        {
            get => _detailsText;
            set
            {
                _detailsText = value;
                OnPropertyChanged("DetailsText");
            }
        }

        public string Link
        {
            get => _link;
            set
            {
                _link = value;
                OnPropertyChanged("Link");
            }
        }

        public ImageSource TitleImage
        {
            get => _titleImage;
            set
            {
                _titleImage = value;
                OnPropertyChanged("TitleImage");
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscriber, the null-conditional call does nothing.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Static methods (external)

        // little improvement for showing multiple results on one command (they should be connected by the same dialog)
        private static object _lastCmd = 0;
        /// <summary>
        /// Size of the last closed dialog, with the details area removed if it was expanded; reset
        /// to (0,0) whenever a different command arrives.
        /// </summary>
        private static Point _lastSize = new Point(0, 0);

        /// <summary>
        /// The export overloads fix the header; this one always uses the Default type and passes no
        /// summary.
        /// </summary>
        public static void ShowExportSuccess(object cmd, string link = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, ResultType.Default, NlsDlg.ExportSuccessful, null, link, details, null, null);
            dlg.ShowDialog();
        }

        public static void ShowExportSuccess(object cmd, ResultType resultType, string summary = null, string link = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, resultType, NlsDlg.ExportSuccessful, summary, link, details, null, null);
            dlg.ShowDialog();
        }

        public static void ShowExportError(object cmd, string summary = null, string link = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, ResultType.Error, NlsDlg.ExportFailed, summary, link, details, null, null);
            dlg.ShowDialog();
        }

        public static void ShowImportSuccess(object cmd, Action cb = null, string cbButtonTitle = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, ResultType.Default, NlsDlg.ImportSuccessful, null, null, details, cb, cbButtonTitle);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Header depends on the type: Error gives ImportNotSuccessful, any other type gives
        /// ImportSuccessful.
        /// </summary>
        public static void ShowImportSuccess(object cmd, ResultType resultType, string summary = null, Action cb = null, string cbButtonTitle = null, string details = null)
        {
            string header = resultType == ResultType.Error ? NlsDlg.ImportNotSuccessful : NlsDlg.ImportSuccessful;
            ResultDlg dlg = new ResultDlg(cmd, resultType, header, summary, null, details, cb, cbButtonTitle);
            dlg.ShowDialog();
        }

        public static void ShowImportError(object cmd, string summary = null, Action cb = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, ResultType.Error, NlsDlg.ImportFailed, summary, null, details, cb, null);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Unlike the overload above, this one passes a link instead of details and keeps the
        /// ImportSuccessful header whatever the type.
        /// </summary>
        public static void ShowImportSuccess(object cmd, ResultType resultType, Action cb = null, string cbButtonTitle = null, string link = null, string summary = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, resultType, NlsDlg.ImportSuccessful, summary, link, null, cb, cbButtonTitle);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Shows a complete result dialog in one command. It can show a link to files or directories.
        /// </summary>
        /// <param name="cmd">command which calls the dialog</param>        
        /// <param name="resultType">type of dialog icon</param>
        /// <param name="header">heading in dialog</param>
        /// <param name="link">description of the link to files or directories</param>
        /// <param name="summary">explanatory text for more information about an event (is independent from details)</param>
        /// <param name="details">detailed explanation in an expander control (is independent from summary)</param>
        public static void Show(object cmd, ResultType resultType, string header, string link, string summary, string details)
        {
            ResultDlg dlg = new ResultDlg(cmd, resultType, header, summary, link, details, null, null);
            dlg.ShowDialog();
        }

        /// <summary>
        /// The extra button is shown only because a callback is passed here; cbButtonTitle only
        /// replaces its caption.
        /// </summary>
        public static void Show(object cmd, ResultType resultType, string header, Action cb, string cbButtonTitle = null, string summary = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, resultType, header, summary, null, details, cb, cbButtonTitle);
            dlg.ShowDialog();
        }

        public static void Show(object cmd, ResultType resultType, string header, string summary = null, string details = null)
        {
            ResultDlg dlg = new ResultDlg(cmd, resultType, header, summary, null, details, null, null);
            dlg.ShowDialog();
        }

        #endregion

        #region Constructor

        private ResultDlg(object cmd, ResultType resultType, string header, string summary, string link, string details, Action btnCb, string btnName)
        {
            // set the owner to the main window if possible
            try
            {
                // The main window becomes owner only when it exists and is visible; if reading it
                // throws, Owner stays unset.
                Owner = Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow.IsVisible ? Application.Current.MainWindow : null;
            }
            catch
            {
                // ignore
            }

            //workaround to save dialog size temporary
            Closing += ResultDlg_Closing;

            // Set before InitializeComponent so bindings created there resolve against this
            // instance.
            DataContext = this;

            // Creates the ux controls, so it must run before any of them are touched below.
            InitializeComponent();

            DialogHeader = header;

            SetDialogLink(link);

            // Without a callback the button is collapsed, so a null _btnCb is never invoked; an
            // empty btnName keeps the button's default caption.
            if (btnCb != null)
            {
                _btnCb = btnCb;
                if (!string.IsNullOrEmpty(btnName))
                {
                    uxShowResult.Content = btnName;
                }
            }
            else
            {
                uxShowResult.Visibility = Visibility.Collapsed;
            }

            // Must run before SetTitle, which uses the command's image only when SetIcon left
            // TitleImage null, which is the case for Default.
            SetIcon(resultType);

            SetTitle(cmd);

            //set result summary
            SummaryText = summary;
            if (!string.IsNullOrEmpty(summary))
            {
                uxSummary.Visibility = Visibility.Visible;
                int numOfChars = summary.Length;
                int numOfLines = summary.Split('\n').Length;
                // Estimated line count: the larger of characters over 90 and real lines. For
                // example, 450 characters on 2 lines gives max(5,2)=5, so 13*5=65 px; a
                // 20-character line gives max(0,1)=1, so 13 is raised to the 30 px minimum.
                int result = Math.Max(numOfChars / 90, numOfLines);
                int heightDiff = Math.Max(13 * result, 30);

                //limit dialog size to x px
                if (heightDiff > 200)
                {
                    heightDiff = 200;
                }

                Height += heightDiff;
                MinHeight += heightDiff;
            }
            else
            {
                uxSummary.Visibility = Visibility.Collapsed;
                // Without a summary the window shrinks by 30, the same as the minimum growth
                // above.
                Height -= 30;
                MinHeight -= 30;
            }

            //set result details
            DetailsText = details;
            if (!string.IsNullOrEmpty(details))
            {
                uxExpander.Visibility = Visibility.Visible;
                // Starts collapsed, so the first Expanded event records the collapsed height.
                uxExpander.IsExpanded = false;
            }
            else
            {
                uxExpander.Visibility = Visibility.Collapsed;
            }

            // compare the cmd object  
            if (cmd != null)
            {
                // Equals gives value equality for types such as strings, so an equal command
                // reuses the size. Width is restored as it was, and height is only raised, so the
                // new summary still fits.
                if (cmd.Equals(_lastCmd))
                {
                    Width = _lastSize.X;
                    Height = Math.Max(_lastSize.Y, Height);
                }
                else
                {
                    // This command becomes the reference, with no size until this dialog closes.
                    _lastCmd = cmd;
                    _lastSize = new Point(0, 0);
                }
            }
        }

        private void SetIcon(ResultType resultType)
        {
            // Default sets no image, which leaves room for the command's own icon in SetTitle.
            switch (resultType)
            {
                case ResultType.Error:
                    TitleImage = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Resources/Error.ico"));
                    break;
                case ResultType.Information:
                    TitleImage = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Resources/Information.ico"));
                    break;
                case ResultType.Warning:
                    TitleImage = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Windows;component/Resources/Warning.ico"));
                    break;
                case ResultType.Default:
                default:
                    break;
            }
        }

        private void SetTitle(object cmd)
        {
            // For example, a LabelTitle of "Export - Data" becomes "Export Data".
            if (cmd is ExtCommand extCommand)
            {
                //set title depending on the command name.
                DialogTitle = extCommand.LabelTitle.Replace("- ", "");

                //set the icon of the command if there is not already an icon assigned.
                if (TitleImage == null)
                {
                    TitleImage = extCommand.LargeImageSource ?? extCommand.SmallImageSource;
                }
            }
            else if (cmd != null)
            {
                // Any other non-null command shows its ToString; a null command keeps the empty
                // title.
                DialogTitle = cmd.ToString();
            }

            // Fallback image when neither the result type nor the command supplied one.
            if (TitleImage == null)
            {
                TitleImage = new BitmapImage(new Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/ExportFile_32.png"));
            }
        }

        private void SetDialogLink(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                uxLinkPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Variables are expanded and forward slashes turned into backslashes before any
                // file system check.
                Link = RegistryManager.ExpandVariables(link).Replace('/', '\\');
                string linkPath = System.IO.Path.GetDirectoryName(Link);
                if (!File.Exists(Link))
                {
                    // If the parent folder is missing too, the link panel is hidden. This includes
                    // a root path, where GetDirectoryName returns null and Directory.Exists fails.
                    if (!Directory.Exists(linkPath))
                    {
                        uxLinkPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // A trailing backslash marks a folder. For "C:\out\", GetDirectoryName
                        // gives "C:\out", so the text shows "out".
                        if (Link.Last() == '\\') // directory
                        {
                            UxHyperlinkText.Text = linkPath.Split('\\').Last();
                            uxHyperLinkTextBlock.ToolTip = linkPath;
                        }
                        else // file (but not exists)
                        {
                            // For a missing file in an existing folder, the link falls back to the
                            // folder. For example, "C:\out\report.txt" becomes "C:\out", shown as
                            // "out".
                            Link = linkPath;
                            UxHyperlinkText.Text = Link?.Split('\\').Last();
                            uxHyperLinkTextBlock.ToolTip = Link;
                        }
                    }
                }
                else // file
                {
                    // For an existing file the text and tooltip show its folder, but Link keeps
                    // the file path, so the jump button points at the file.
                    UxHyperlinkText.Text = System.IO.Path.GetDirectoryName(Link)?.Split('\\').Last();
                    uxHyperLinkTextBlock.ToolTip = System.IO.Path.GetDirectoryName(Link);
                }
            }
        }

        #endregion

        #region Events

        // save the dialog size for reuse with the same command
        private void ResultDlg_Closing(object sender, CancelEventArgs e)
        {
            // Subtracting uxDetails and its vertical margins stores a collapsed-sized height,
            // which matches the next dialog's expander, since it always starts collapsed.
            _lastSize = new Point(ActualWidth, !uxExpander.IsExpanded ? ActualHeight : ActualHeight - (uxDetails.ActualHeight + uxDetails.Margin.Top + uxDetails.Margin.Bottom));
        }

        private void UxJumpFile_OnClick(object sender, RoutedEventArgs e)
        {
            // File or folder is decided at click time from the Link left by SetDialogLink.
            bool isDir = Directory.Exists(Link);
            FileHelper.ShowInExplorer(Link, isDir);
        }

        // let the expander row take the remaining height
        private void UxExpander_OnExpanded(object sender, RoutedEventArgs e)
        {
            _collapsedDlgHeight = ActualHeight;
            // The first expand adds 200 px; later expands return to at least the last expanded
            // height. For example, 300 becomes 500, and after a collapse at 520 the next expand
            // gives max(520, current). The star row then takes the extra height.
            Height = _expandedDlgHeight < 0 ? Height + 200 : Math.Max(_expandedDlgHeight, ActualHeight);
            uxGrid.RowDefinitions[EXPANDER_ROW_INDEX].SetValue(RowDefinition.HeightProperty, new GridLength(10, GridUnitType.Star));
        }

        // set row height back to auto
        private void UxExpander_OnCollapsed(object sender, RoutedEventArgs e)
        {
            _expandedDlgHeight = ActualHeight;
            // Min means collapsing never makes the window taller, and the Auto row lets the
            // expander shrink back to its header.
            Height = Math.Min(_collapsedDlgHeight, ActualHeight);
            uxGrid.RowDefinitions[EXPANDER_ROW_INDEX].SetValue(RowDefinition.HeightProperty, GridLength.Auto);
        }

        private void UxShowResult_OnClick(object sender, RoutedEventArgs e)
        {
            // Reachable only when the button is visible, which requires a non-null callback.
            _btnCb();
        }

        #endregion
    }
}
