/*
 * Builds windowing helpers on the wizard and theme library. InoGlassWindow keeps one WindowChrome
 * instance, exposes its caption-button flags as plain properties, and attaches that chrome to
 * itself on first load. InoWizard adds an Icon dependency property that it passes on to a hosting
 * WizardDialog. InoWizardWindow adds nothing to Window.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Wizard;
using ActiproSoftware.Windows.Themes;

namespace RenmeNia.Windows.Controls.GlassWindow2 {
    public class InoGlassWindow : Window {
        public bool HasCloseButton {
            get {
                return Chrome.HasCloseButton;
            }
            set {
                Chrome.HasCloseButton = value;
            }
        }
        public bool HasMinimizeButton {
            get {
                // An unset (null) minimize flag on the chrome reads as false.
                return Chrome.HasMinimizeButton ?? false;
            }
            set {
                Chrome.HasMinimizeButton = value;
            }
        }
        public bool HasMaximizeButton {
            get {
                return Chrome.HasMaximizeButton ?? false;
            }
            // Setting this drives both the maximize and the restore flags so the pair stays in
            // step; the getter reads only the maximize flag.
            set {
                Chrome.HasMaximizeButton = value;
                Chrome.HasRestoreButton = value;
            }
        }
        public bool HasTitleBar {
            get; set;
        }

        public bool IsIconVisible {
            get; set;
        }
        /// <summary>
        /// The constructor and the Has*Button setters configure this instance, and LoadedCb
        /// attaches it to the window.
        /// </summary>
        readonly WindowChrome Chrome = new WindowChrome();
        public InoGlassWindow() {
            Chrome.HasMinimizeButton = false;
            Chrome.HasMaximizeButton = false;
            Chrome.HasRestoreButton = false;
            Loaded += LoadedCb;
        }

        private void LoadedCb(object sender, RoutedEventArgs e) {
            // Unsubscribing first means the chrome is attached only once, even if the window loads
            // again.
            Loaded -= LoadedCb;
            WindowChrome.SetChrome(this, Chrome);
        }
    }

    public class InoWizard : AeroWizard {
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon",typeof(ImageSource),typeof(InoWizard));

        public virtual ImageSource Icon {
            get {
                return (ImageSource)GetValue(IconProperty);
            }
            set {
                SetValue(IconProperty,value);
            }
        }
        public InoWizard() {
            BackButtonEnabled = null;
            BackButtonVisible = true;
        }

        /// <summary>
        /// The icon is forwarded only when Icon changes, and only while the wizard's Parent is a
        /// WizardDialog.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if(e.Property == IconProperty) {
                WizardDialog wiz = Parent as WizardDialog;
                if(wiz != null) {
                    wiz.Icon = e.NewValue as ImageSource;
                }
            }
        }

    }
  
  public class InoWizardWindow : Window {}
}
