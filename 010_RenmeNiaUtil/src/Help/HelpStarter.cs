using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Input;
using RenmeNia.Nls;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Help {
    public class HelpStarter {
        private readonly string _helpDefineKey;

        private HelpStarter(FrameworkElement owner, string helpDefineKey) {
            if (owner is IDefaultHelpStarter) {
                IDefaultHelpStarter heo = owner as IDefaultHelpStarter;
                if (heo.HelpStarter != null) {
                    owner.KeyDown -= heo.HelpStarter.owner_KeyDown;
                }
            }

            _helpDefineKey = helpDefineKey;
            owner.KeyDown += owner_KeyDown;
        }

        private void owner_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key != Key.F1 || string.IsNullOrEmpty(_helpDefineKey)) return;
            HelpManager.CallHelp(_helpDefineKey);
            e.Handled = true;
        }

        private static void sCreateHelpStarter(FrameworkElement owner, string helpDefineKey) {
            HelpStarter starter = new HelpStarter(owner, helpDefineKey);
            IDefaultHelpStarter heo = owner as IDefaultHelpStarter;
            if (heo != null) {
                heo.HelpStarter = starter;
            }
        }

        public void RemoveHelpStarter(FrameworkElement owner, string helpDefineKey) {
            if (owner is IDefaultHelpStarter) {
                IDefaultHelpStarter heo = owner as IDefaultHelpStarter;
                if (heo.HelpStarter != null) {
                    owner.KeyDown -= heo.HelpStarter.owner_KeyDown;
                }
            }
            owner.KeyDown -= owner_KeyDown;
        }

        /// <summary>
        /// Initalizes help handling for an UI element, if the <see cref="IDefaultHelpStarter.HelpStarter"/>
        /// wasn't initialized.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="helpDefineKey">The help anchor.</param>
        [GeneratedCode("Innovator", "10.1")]
        [System.Diagnostics.DebuggerNonUserCode]
        public static void CreateHelpStarter(FrameworkElement owner, string helpDefineKey) {
            sCreateHelpStarter(owner, helpDefineKey);
        }
    }
}
