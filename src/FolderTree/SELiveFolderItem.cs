/*
 * Folder items that keep their SELiveFolderKey next to the base FolderItem data. The base receives
 * the key's FolderKey and the folder type, with two empty strings for its other arguments.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using SpExec.WebDrive.Client.Activation.ClientSettings;




namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    public abstract class SELiveFolderItemBase : FolderItem
               
    {
        /// <summary>
        /// Set only in the constructor, so it stays fixed for the item's lifetime.
        /// </summary>
        public SELiveFolderKey SELiveFolderKey{ get; private set; }
        
        /// <summary>
        /// seLiveFolderKey must not be null, because its FolderKey is read in the base call before
        /// this body runs.
        /// </summary>
        public SELiveFolderItemBase(SELiveFolderKey seLiveFolderKey,FolderType folderType)
            : base(seLiveFolderKey.FolderKey, folderType, "", "")
        {
            Trace.LogEnter("SELiveFolderItemBase", "SELiveFolderItemBase");
            SELiveFolderKey = seLiveFolderKey;
        }
    }

    public class SELiveFolderItem : SELiveFolderItemBase
    {
        public SELiveFolderItem(SELiveFolderKey seLiveFolderKey, FolderType folderType)
            : base(seLiveFolderKey, folderType)
        {
            Trace.LogEnter("SELiveFolderItem", "SELiveFolderItem");
        }
    }
}
