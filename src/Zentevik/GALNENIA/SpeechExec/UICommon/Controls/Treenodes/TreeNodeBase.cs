using System.Drawing;
using Infragistics.Win.UltraWinTree;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes
{
    /// <summary>
    /// Base of the program's tree nodes. A behavior that sets the node's images switches on
    /// UseCustomImageSetter.
    /// </summary>
    public class TreeNodeBase : UltraTreeNode
    {
        public TreeNodeBase(string key) : base(key)
        {
        }

        public bool UseCustomImageSetter { get; set; }

        public void SetImage(Image image)
        {
            Override.NodeAppearance.Image = image;
        }
    }
}
