// Stand-in for the commercial Infragistics UltraWinTree control: only the members the folder tree
// calls. It holds values and draws nothing.
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    /// <summary>
    /// Colours and image of a node.
    /// </summary>
    public class Appearance
    {
        public Color ForeColor { get; set; }

        public Color ForeColorDisabled { get; set; }

        public Image Image { get; set; }
    }
}
