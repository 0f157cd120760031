namespace allebex
{
    /// <summary>
    /// Numbered like ListBox's SelectionMode, so multiple is 1.
    /// </summary>
    public enum CGListViewSelectionMode
    {
        single,
        multiple
    }
}
