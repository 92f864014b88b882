/*
 * A two-way binding converter between SyncronizationAction and its localised text, so an action
 * can be both displayed and picked as text.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;

namespace SOLNONEX.Office.Shared.Converters {
    public class SyncrActionEnumConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            switch ((SyncronizationAction)value) {
                case SyncronizationAction.None:
                    return Resources.EnumSyncrActionNone;
                case SyncronizationAction.ReplaceInModel:
                    return Resources.EnumSyncrActionReplaceInModel;
                // The ReplaceLocaly member is shown with the replace-in-document resource text.
                case SyncronizationAction.ReplaceLocaly:
                    return Resources.EnumSyncrActionReplaceInDocument;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Matches the text by exact, case-sensitive comparison with the current resource strings.
        /// Non-string input or unmatched text gives null. If the culture changes between Convert
        /// and ConvertBack, the texts no longer match.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            string str = value as string;
            if (str == null) return null;
            if (str.Equals(Resources.EnumSyncrActionNone)) {
                return SyncronizationAction.None;
            }
            if (str.Equals(Resources.EnumSyncrActionReplaceInDocument)) {
                return SyncronizationAction.ReplaceLocaly;
            }
            if (str.Equals(Resources.EnumSyncrActionReplaceInModel)) {
                return SyncronizationAction.ReplaceInModel;
            }
            return null;
        }
    }
}
