using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    /// <summary>
    /// Used for changing the tree from online to offline mode.
    /// </summary>
    public class TreeDisplayMode
    {
        /// <summary>
        /// Both values are fixed at construction; a change of mode needs a new instance.
        /// </summary>
        public bool IsOnline { get; private set; }
        public bool IsTodoVisible { get; private set; }

        public TreeDisplayMode(bool isOnline, bool isTodoVisible)
        {
            Trace.LogEnter("TreeDisplayMode", "TreeDisplayMode", "{0}, {1}", isOnline, isTodoVisible);

            IsOnline = isOnline;
            IsTodoVisible = isTodoVisible;
        }
    }
}
