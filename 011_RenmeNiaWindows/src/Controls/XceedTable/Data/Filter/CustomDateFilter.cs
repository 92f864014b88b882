namespace RenmeNia.Windows.Controls.XceedTable.Data.Filter {
    /// <summary>
    /// The date filter class that a filter criterion is tied to.
    /// </summary>
    internal class CustomDateFilter {
    }
}
