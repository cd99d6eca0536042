using Infragistics.Win.UltraWinTree;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
    /// <summary>
    /// The program's folder tree control.
    /// </summary>
    public class ExecUltraTree : UltraTree
    {
        /// <summary>
        /// The first selected node, or null when there is none or it is no TreeNodeBase.
        /// </summary>
        public TreeNodeBase SelectedNode
        {
            get { return SelectedNodes.Count > 0 ? SelectedNodes[0] as TreeNodeBase : null; }
        }
    }
}
