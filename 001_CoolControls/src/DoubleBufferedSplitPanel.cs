using System.Windows.Forms;
using System.Reflection;

namespace CoolControls
{
    /// <summary>
    /// A SplitPanel with double buffering (for both the panels)
    /// which allows for even more modern designs.
    /// </summary>
    public class DoubleBufferedSplitPanel : SplitContainer
    {
        public DoubleBufferedSplitPanel()
        {
            // Enalbe double buffering for all sub-controls
            MethodInfo mi = typeof(Control).GetMethod("SetStyle",
                System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Instance);
            object[] methodArg = new object[] {
                ControlStyles.OptimizedDoubleBuffer, true
            };
            // The same argument array sets OptimizedDoubleBuffer on both panels and on the
            // container itself.
            mi.Invoke(this.Panel1, methodArg);
            mi.Invoke(this.Panel2, methodArg);
            mi.Invoke(this, methodArg);
        }
    } 
}
