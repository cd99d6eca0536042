/*
 * Placeholder tree node with a fixed key for the unconfigured case. It shows a resource text that
 * can wrap over several lines, and it is drawn green whether the node is enabled or disabled.
 */
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Properties;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public class SELiveUnconfiguredDummyNode : TreeNodeBase, ISELiveTreeNode
    {
        /// <summary>
        /// Passed to the base as the node key, so every instance shares this one key.
        /// </summary>
        public const string KEY = "KEY_SELiveUnconfiguredDummyNode";

        public SELiveUnconfiguredDummyNode() : base(KEY)
        {
            Trace.LogEnter("SELiveUnconfiguredDummyNode", "SELiveUnconfiguredDummyNode");
            this.Text = Properties.Resources.WebDriveTreeNode_DummyForUnconfigured_Text;
            this.Override.Multiline = DefaultableBoolean.True;

            this.Override.NodeAppearance.ForeColor = Color.Green;
            // The disabled colour matches the normal one, so disabling the node does not change
            // how its text looks.
            this.Override.NodeAppearance.ForeColorDisabled = Color.Green;
        }
    }
}
