/*
 * Exposes the extended data table that lies under a table data source.
 */
namespace RenmeNia.Windows.Controls.XceedTable {
    public interface IXTableDataSource {
        XceedTable.Data.ExtDataTable CoreDataTable { get; }
    }
}
