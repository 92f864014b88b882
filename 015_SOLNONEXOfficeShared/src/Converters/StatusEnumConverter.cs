/*
 * A one-way converter that shows SyncronizationStatus values using the same localised labels as
 * requirement statuses.
 */
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    class StatusEnumConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // BothChanged shows as conflict, IncomingChanges as modified in model, OutgoingChanges
            // as modified in document, and IsNew as only in document.
            switch ((SyncronizationStatus)value) {
                case SyncronizationStatus.BothChanged:
                    return Resources.EnumReqStatusConflict;
                case SyncronizationStatus.IncomingChanges:
                    return Resources.EnumReqStatusmodfInModel;
                case SyncronizationStatus.IsNew:
                    return Resources.EnumReqStatusOnlyInDoc;
                case SyncronizationStatus.OutgoingChanges:
                    return Resources.EnumReqStatusModifInDoc;
                case SyncronizationStatus.Synchronized:
                    return Resources.EnumReqStatusSynchronized;
                // Unknown uses the Synchronized label, so the two cannot be told apart in the UI.
                case SyncronizationStatus.Unknown:
                    return Resources.EnumReqStatusSynchronized;
                // Undeclared numeric values give an empty string. Null throws at the unboxing cast
                // above.
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
