/*
 * Holds one folder's settings for the tree. Key and folder type are fixed at construction, while
 * path, display name and the three visibility flags can be changed afterwards; the flags start
 * false.
 */
using Zentevik.GALNENIA.SpeechExec.Common.IDs;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems
{
    /// <summary>
    /// The settings of one folder shown in the folder tree.
    /// </summary>
    public class FolderItem
    {
        public FolderItem(string key, FolderType folderType, string path, string displayName)
        {
            Key = key;
            FolderType = folderType;
            Path = path;
            DisplayName = displayName;
        }

        public string Key { get; private set; }

        public FolderType FolderType { get; private set; }

        public string Path { get; set; }

        public string DisplayName { get; set; }

        public bool Visible { get; set; }

        public bool ShowSubfoldersInTree { get; set; }

        public bool ShowSubfolderContents { get; set; }
    }
}
