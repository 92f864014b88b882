namespace RenmeNia.Dialog.Public.Find
{
    /// <summary>
    /// Scope a search runs over; Selected includes descendants, SelectedOnly does not.
    /// </summary>
    public enum FindSelection
    {
        /// <summary>The full model</summary>
        Model,
        /// <summary>The selected elements, recursively</summary>
        Selected,
        /// <summary>Exactly the selectved elements</summary>
        SelectedOnly,
        /// <summary>The current result set</summary>
        ResultRegion
    }
}
