/*
 * Top node of the folders tree with a fixed key and a default resource caption. It always shows an
 * expansion indicator, even before it has any children.
 */
using Infragistics.Win.UltraWinTree;

using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Properties;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public class SELiveFoldersTopNode : OnlineOfflineTreenodeBase
    {
        public const string KEY = "KEY_SELiveFoldersTopNode";

        public SELiveFoldersTopNode() : base(KEY)
        {
            Trace.LogEnter("SELiveFoldersTopNode", "SELiveFoldersTopNode");
            base.Text = Properties.Resources.WebDriveTreeNode_Top_Default;
            base.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
        }

        /// <summary>
        /// Both accessors pass straight through to the base Text with no change.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
            }
        }
    }
}
