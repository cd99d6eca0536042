/*
 * Placeholder tree node with a fixed key that shows a resource text. The text can wrap over
 * several lines and is drawn green whether the node is enabled or disabled.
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
    public class SELiveDisabledDummyNode : TreeNodeBase, ISELiveTreeNode
    {
        /// <summary>
        /// Passed to the base as the node key, so every instance has the same key.
        /// </summary>
        public const string KEY = "KEY_SELiveDisabledDummyNode";
        public SELiveDisabledDummyNode() : base(KEY)
        {
            Trace.LogEnter("SELiveDisabledDummyNode", "SELiveDisabledDummyNode");
            this.Text = Properties.Resources.WebDriveTreeNode_DummyForDisabled_Text;
            this.Override.Multiline = DefaultableBoolean.True;

            this.Override.NodeAppearance.ForeColor = Color.Green;
            // Setting the disabled colour to the same green keeps the text looking the same when
            // the node is disabled.
            this.Override.NodeAppearance.ForeColorDisabled = Color.Green;
        }
    }
}
