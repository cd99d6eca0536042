/*
 * Tree node that can carry an online/offline behavior object. The behavior is not created here: it
 * is assigned later through AttachOnlineOfflineBehavior, and OnlineOfflineBehavior returns null
 * until then.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public class OnlineOfflineTreenodeBase : TreeNodeBase, IOnlineOfflineTreenode, ISELiveTreeNode
    {
        OnlineOfflineTreenodeBehavior _OnlineOfflineTreenodeBehavior;

        public OnlineOfflineTreenodeBase(string nodeKey) : base(nodeKey)
        {
            Trace.LogEnter("OnlineOfflineTreenodeBase", "OnlineOfflineTreenodeBase", "{0}", nodeKey);
        }

        public OnlineOfflineTreenodeBehavior OnlineOfflineBehavior
        {
            get { return _OnlineOfflineTreenodeBehavior; }
        }
        /// <summary>
        /// Replaces any behavior that was already attached, and passing null detaches it. The node
        /// itself never calls the behavior.
        /// </summary>
        public void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior)
        {
            Trace.LogEnter("OnlineOfflineTreenodeBase", "AttachOnlineOfflineBehavior");
            _OnlineOfflineTreenodeBehavior = behavior;
        }
    }
}
