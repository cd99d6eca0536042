namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>
    /// Interface for treenodes that support online/offline behaviour
    /// Extends ISELiveTreeNode
    /// </summary>
    public interface IOnlineOfflineTreenode : ISELiveTreeNode
    {
        /// <summary>
        /// Gets the online offline behavior attached to this treenode
        /// </summary>
        OnlineOfflineTreenodeBehavior OnlineOfflineBehavior { get; }

        /// <summary>
        /// Attachs an online offline behavior to this treenode
        /// </summary>
        void AttachOnlineOfflineBehavior(OnlineOfflineTreenodeBehavior behavior);
    }
}
