/*
 * Holds items that draw themselves at the size of a viewport rectangle, which defaults to 200 by
 * 200 pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using BellaTra.Model.Base;

namespace BellaTra.Renderers
{
    public class RenderableList : List<IRenderableListItem>
    {
        private Rectangle _Viewport = new Rectangle(0, 0, 200, 200);

        public Rectangle Viewport { get { return _Viewport; } set { _Viewport = value; } }
        
        public bool ScrollYEnabled = true;
        public int ScrollY = 0;

        /// <summary>
        /// Items draw in list order, and each receives only the viewport's size.
        /// </summary>
        public void DrawViewport(Graphics g)
        {
            foreach (IRenderableListItem f in this)
            {
                f.DrawListItem(Viewport.Size);
            }
        }

        private Bitmap[] PageCache = new Bitmap[4];

        public void Add(IRenderableListItem item)
        {
            base.Add(item);
        }
    }
}
