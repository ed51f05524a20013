namespace BellaTra.Model {
    /// <summary>
    /// Defines when a label needs to provide more informative labeling techniques.
    /// </summary>
    public enum TaskLabelColor {
        Standard = 0,
        /// <summary>
        /// More marks the "+n" overflow label drawn when labels do not fit.
        /// </summary>
        More = 1
    }
}
