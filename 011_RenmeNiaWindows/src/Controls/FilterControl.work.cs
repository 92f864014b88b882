/*
 * Drives a filter box that tells its host which text to filter by once the user pauses typing.
 * Each edit starts a fresh DispatcherTimer that carries the current text. When the timer fires,
 * that text is pushed to the host's FilterText and FilterTextChanged; the clear button pushes an
 * empty text at once. The host is found lazily among the visual ancestors and must implement
 * IFilterControl. The host calls Update to show visible/total counts and a hidden-selection hint,
 * and can use Matches to test items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using RenmeNia.Util;

namespace RenmeNia.Windows.Controls
{
    // This works only if a interface is applied to the tabs
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// Cached after the first lookup in Tab and never reset, so it keeps the first host found.
        /// </summary>
        IFilterControl _tab;
        /// <summary>
        /// Replaced on every text change after the previous timer is stopped, so only the latest
        /// text reaches the host.
        /// </summary>
        DispatcherTimer _changedTimer;
        IFilterControl Tab
        {
            get
            {
                if (_tab == null)
                {
                    // Tries the nearest UserControl ancestor, then a ModalDialog, then a Window,
                    // and casts the first one found to IFilterControl.
                    _tab = (IFilterControl)ElementNavigator.TryFindVisualParent<UserControl>(this) ??
                           (IFilterControl)ElementNavigator.TryFindVisualParent<ModalDialog>(this) ??
                           (IFilterControl)ElementNavigator.TryFindVisualParent<Window>(this);

                    // since there is no real way to say where the filter is used,
                    // try to ask the window, the window has to provide the method then
                }
                return _tab;
            }
        }

        public int TabIndexBase { get; set; }

        /// <summary>
        /// Delay in milliseconds between the last keystroke and notifying the host; it is read when
        /// each timer is created, so a change applies from the next edit.
        /// </summary>
        public int Latency { get; set; } = 200; //0.2 sec till it gets triggered

        public FilterControl()
        {
            InitializeComponent();

            Loaded += FilterControl_Loaded;
        }

        private void FilterControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this setup run only on the first load.
            Loaded -= FilterControl_Loaded;
            
            uxFilter.TabIndex = TabIndexBase;
            uxClearButton.TabIndex = TabIndexBase + 1;

            // The indeterminate state is used as a marker; the indicator stays hidden until Update
            // reports hidden selected items.
            uxHiddenChecks.IsChecked = null;
            uxHiddenChecks.Visibility = Visibility.Hidden;
        }

        public void Update(int visible, int total, int hiddenChecks = 0)
        {
            // With an empty filter the count is cleared and the hidden indicator is left as it
            // was; Update(3, 10, 2) with a filter shows "(3/10)" and the plural tooltip for 2.
            if (string.IsNullOrWhiteSpace(uxFilter.Text))
            {
                uxCount.Text = string.Empty;
            }
            else
            {
                uxCount.Text = "(" + visible + "/" + total + ")";
                if (hiddenChecks > 0)
                {
                    uxHiddenChecks.Visibility = Visibility.Visible;
                    uxHiddenChecks.ToolTip = hiddenChecks > 1
                        ? RenmeNia.Nls.NlsText.Get(RenmeNia.Nls.NlsDlg.SelectedElementsAreHidden, hiddenChecks)
                        : RenmeNia.Nls.NlsDlg.SelectedElementIsHidden;
                }
                else
                {
                    uxHiddenChecks.Visibility = Visibility.Hidden;
                }
            }
        }

        public void Clear()
        {
            uxFilter.Text = "";
            Tab.FilterText = "";
            uxHiddenChecks.Visibility = Visibility.Hidden;
        }

        public bool Matches(string text)
        {
            string filter = uxFilter.Text;
            if (string.IsNullOrEmpty(filter))
                return true;

            if (string.IsNullOrEmpty(text))
                return false;

            // Case-insensitive substring test, so filter "ab" matches "xABy"; an empty filter
            // matches everything, even null text.
            return text.ToLower().Contains(filter.ToLower());
        }

        public void SetFocus()
        {
            FocusHelper.Set(uxFilter);
        }

        public void SetText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
                uxFilter.Text = text;
        }

        private void UxFilter_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only input is discarded and the box widened back instead of starting a
            // timer.
            if (uxFilter.Text.Length > 0 && string.IsNullOrWhiteSpace(uxFilter.Text)) // prevent entering only spaces
            {
                AdjustFilterWidth(true);
                uxFilter.Text = "";
            }
            else
            {
                // The box is 84 wide while it holds text and 100 when it is empty.
                AdjustFilterWidth(uxFilter.Text.Length == 0);
                _changedTimer?.Stop();

                _changedTimer = new DispatcherTimer()
                {
                    Interval = System.TimeSpan.FromMilliseconds(Latency)
                };
                _changedTimer.Tick += FilterChangedTimerCb;
                // The text is captured now, so the tick reports the text as of this keystroke.
                _changedTimer.Tag = uxFilter.Text; // parameter for the timer that triggers the event
                _changedTimer.Start();
            }
        }

        void FilterChangedTimerCb(object sender, System.EventArgs e)
        {
            if (!(sender is DispatcherTimer timer)) return;

            // Stopping first makes each timer fire at most once.
            timer.Stop();
            if (timer.Tag is string text)
            {
                Tab.FilterText = text;
                Tab.FilterTextChanged(this.Name);
            }
        }

        private void UxFilter_OnClearClicked(object sender, RoutedEventArgs e)
        {
            AdjustFilterWidth(true);
            uxHiddenChecks.Visibility = Visibility.Hidden;
            uxFilter.Text = "";
            e.Handled = true;

            // Unlike typing, clearing notifies the host immediately, without waiting for Latency.
            Tab.FilterText = "";
            Tab.FilterTextChanged(this.Name);

            FocusHelper.SetDelayed(uxFilter);
        }

        private void AdjustFilterWidth(bool wide)
        {
            if (wide)
            {
                uxFilter.Width = 100;
            }
            else
            {
                uxFilter.Width = 84;
            }
        }

        private void UxHiddenChecks_OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Resetting to indeterminate keeps a click from toggling the indicator.
            uxHiddenChecks.IsChecked = null;
        }
    }
}
