/*
 * A one-way binding converter that turns a RequirementStatus value into its localised label from
 * Resources.
 */
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Internationalization;
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    class RequirementStatusEnumConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The value is unboxed straight to the enum, so null throws here instead of reaching
            // the default branch.
            switch ((RequirementStatus)value) {
                case RequirementStatus.Conflict:
                    return Resources.EnumReqStatusConflict;
                case RequirementStatus.ModifiedInDocument:
                    return Resources.EnumReqStatusModifInDoc;
                case RequirementStatus.ModifiedInModel:
                    return Resources.EnumReqStatusmodfInModel;
                case RequirementStatus.OnlyInDocument:
                    return Resources.EnumReqStatusOnlyInDoc ;
                case RequirementStatus.OnlyInModel:
                    return Resources.EnumReqStatusOnlyInModel;
                case RequirementStatus.Synchronized:
                    return Resources.EnumReqStatusSynchronized;
                // A number outside the declared members, cast to RequirementStatus, gives an empty
                // string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only the display direction is supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
