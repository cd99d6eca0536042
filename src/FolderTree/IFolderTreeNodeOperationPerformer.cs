/*
 * Declares the operations the WebDrive folder tree controller hands off. They cover setting up
 * with the top node, creating online/offline tree nodes for folder items, and registering and
 * unregistering those nodes with dictation management. They also cover the actions behind the
 * dummy nodes and restoring a previous selection. The controller passes one instance to tree
 * builders, TreeClearer and TreeSelectionSaver.
 */
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// Interface for an object which provides operations on the folder tree and webdrive nodes
    /// </summary>
    public interface IFolderTreeNodeOperationPerformer
    {
        /// <summary>
        /// Initializes the specified seLiveTopNode
        /// </summary>
        void Initialize(SELiveFoldersTopNode seLiveTopNode);

        /// <summary>
        /// Creates a IOnlineOfflineTreenode, containing the online offline behavior and images for online and offline
        /// </summary>
        IOnlineOfflineTreenode CreateFolderTreeNode(SELiveFolderItem folderItem);

        /// <summary>
        /// Adds the folder tree node to dictation management.
        /// </summary>
        void AddFolderTreeNodeToDictationManagement(IOnlineOfflineTreenode folderNode, SELiveFolderItem folderItem);

        /// <summary>
        /// Handler, which is called when the user chooses to start the WebDrive component
        /// </summary>
        void StartWebDrive();

        /// <summary>
        /// Handler, which is called when the user chooses to enable the WebDrive component
        /// </summary>
        void EnableWebDrive();

        /// <summary>
        /// Counterpart of AddFolderTreeNodeToDictationManagement, for nodes that leave the tree.
        /// </summary>
        void RemoveFolderTreeNodeFromDictationManagement(IOnlineOfflineTreenode folderNode);

        void LegacyRestorePreviouslySelectedNode();
    }
}
