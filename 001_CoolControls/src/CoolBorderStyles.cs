namespace CoolControls
{
    /// <summary>
    /// The style of border to implement across the controls
    /// </summary>
    public enum CoolBorderStyles
    {
        /// <summary>
        /// Don't use a border; just display the object
        /// </summary>
        None,
        /// <summary>
        /// Just draw a regular, single pixel border around the object
        /// </summary>
        Outline,
        /// <summary>
        /// Makes a border that glows brighter depending on how close the mouse cursor is, max when directly on the object.
        /// </summary>
        Glowing,
        /// <summary>
        /// Makes a border that bounces and changes color depending on how close the mouse cursor is, max when directly on the object.
        /// </summary>
        Pulsing
    }

}
