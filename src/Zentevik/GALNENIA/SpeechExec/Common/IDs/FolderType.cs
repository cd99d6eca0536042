/*
 * Defines a closed set of folder kinds as static instances of a class with a private constructor.
 * No other instances can be made, so two kinds are equal only when they are the same object.
 * ToString gives the name the instance was made with.
 */
namespace Zentevik.GALNENIA.SpeechExec.Common.IDs
{
    /// <summary>
    /// The kinds of folder in the folder tree; one instance per kind, compared by reference.
    /// </summary>
    public class FolderType
    {
        public static readonly FolderType AUTH_ARCHIVE_FOLDER = new FolderType("AUTH_ARCHIVE_FOLDER");
        public static readonly FolderType TRAN_ARCHIVE_FOLDER = new FolderType("TRAN_ARCHIVE_FOLDER");
        public static readonly FolderType TRAN_PENDING_FOLDER = new FolderType("TRAN_PENDING_FOLDER");
        public static readonly FolderType AUTH_SUSPENDED_FOLDER = new FolderType("AUTH_SUSPENDED_FOLDER");
        public static readonly FolderType TRAN_SUSPENDED_FOLDER = new FolderType("TRAN_SUSPENDED_FOLDER");
        public static readonly FolderType AUTH_FINISH_FOLDER = new FolderType("AUTH_FINISH_FOLDER");
        public static readonly FolderType TRANSCRIBE_FINISHED_FOLDER = new FolderType("TRANSCRIBE_FINISHED_FOLDER");
        public static readonly FolderType VIRTUAL_FOLDER = new FolderType("VIRTUAL_FOLDER");
        public static readonly FolderType GENERIC_FOLDER = new FolderType("GENERIC_FOLDER");
        public static readonly FolderType PUREPHYS_FOLDER = new FolderType("PUREPHYS_FOLDER");

        private readonly string _name;

        /// <summary>
        /// Because the constructor is private, the ten fields above are the only instances, and the
        /// tests compare mapped types against these fields.
        /// </summary>
        private FolderType(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
