using System.IO;

namespace SpExec.WebDrive.LocalCache
{
    /// <summary>
    /// Builds the paths of the local copies of WebDrive folders; it creates no folder.
    /// </summary>
    public class LocalCacheFolderPathProvider
    {
        public string GetLocalCacheDictationsFolderForSubscriptionIDFolderId(int subscriptionID, System.Guid folderID)
        {
            string localApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(localApplicationData, "WebDrive", "LocalCache", subscriptionID.ToString(), folderID.ToString(), "Dictations");
        }
    }
}
