namespace RenmeNia.Windows.Controls
{
    /// <summary>
    /// Control with a text filter, set by text and moved to by focus.
    /// </summary>
    public interface IFilterControl
    {
        void FilterTextChanged(string name);

        string FilterText { get; set; }
        /// <summary>
        /// Focus on the filter.
        /// </summary>
        void FocusFilter();
    }
}
