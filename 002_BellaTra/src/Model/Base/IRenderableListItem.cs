using System.Drawing;
namespace BellaTra.Model.Base
{
  /// <summary>
  /// Items inside of lists with "render" capabilities, mainly in the UI_CONTROLS.List control
  /// </summary>
  public interface IRenderableListItem
  {
    /// <summary>
    /// Determines if the item is valid. Invalid items are *removed* by UI_CONTROLS.List upon render.
    /// </summary>
    bool Valid { get; }

    /// <summary>
    /// Generates the bitmap to draw in the list.
    /// </summary>
    /// <param name="TargetBounds">Size of the item.</param>
    /// <returns>Bitmap to draw.</returns>
    Bitmap DrawListItem(Size TargetBounds);

    /// <summary>
    /// Gets the most appropriate pixel size to fit this item, given a width.
    /// </summary>
    /// <param name="TargetWidth">Target Width</param>
    /// <returns>Pixel size</returns>
    Size GetPixelSize(int TargetWidth);

    /// <summary>
    /// Invalidates the IRenderableListItem, causing it to remake its backbuffer upon the next render.
    /// </summary>
    void Invalidate();

    /// <summary>
    /// Called upon every mouse move even if this item is not visible.
    /// </summary>
    /// <param name="X">X Position</param>
    /// <param name="Y">Y Position</param>
    /// <returns>True when handled, false when not</returns>
    bool MouseMove(int X, int Y);

    /// <summary>
    /// Called upon every mouse click even if this item is not visible.
    /// </summary>
    /// <param name="X">X Position</param>
    /// <param name="Y">Y Position</param>
    /// <returns>True when handled, false when not</returns>
    bool MouseClick(int X, int Y);
  }
}
