/*
 * Links a filter criterion to a custom date filter instance.
 */
namespace RenmeNia.Windows.Controls.XceedTable.Data.Filter {
    internal interface ICustomFilterCriterion {
        CustomDateFilter FilterClass { get; set; }
    }
}
