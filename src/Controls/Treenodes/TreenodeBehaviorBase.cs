/*
 * Base for behaviors that act on one tree node. The node is stored once at construction and used
 * by subclasses through AttachedTreeNode.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public abstract class TreenodeBehaviorBase
    {
        protected TreeNodeBase AttachedTreeNode;

        public TreenodeBehaviorBase(TreeNodeBase treeNode)
        {
            Trace.LogEnter("TreenodeBehaviorBase", "TreenodeBehaviorBase");
            AttachedTreeNode = treeNode;
        }
    }
}
