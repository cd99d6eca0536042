/*
 * Builds SELiveFolderItem objects from application-settings rows. A live-folder row gives a key
 * made from its subscription and folder IDs, a folder type mapped from the row's type and the
 * current application role, and a path in the local cache. A plain folder row becomes a virtual
 * folder with subscription 0, a fresh random GUID and no path. Both overloads copy the row's
 * visibility and subfolder flags onto the item.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Folders.FolderTree;
using SpExec.WebDrive.LocalCache;

namespace SpExec.WebDrive.Client.Folders.FolderTree
{
    class FolderItemFactory
    {
        public SELiveFolderItem CreateFolderItem(DSAPPSETTINGS.LIVEFOLDERSRow liveFolderRow)
        {
            Trace.LogEnter("FolderItemFactory", "CreateFolderItem");
            // The row's numeric type is cast to WebDriveFolderTypes. A value no switch case
            // handles leaves the item's folder type null.
            var folderItem = new SELiveFolderItem(new SELiveFolderKey(liveFolderRow.SubscriptionID, liveFolderRow.FolderID),
                                                  GetFolderItemType((WebDriveFolderTypes)liveFolderRow.FolderTypeForCurrentUser));

            // The item's path is the local-cache dictations folder for this subscription and
            // folder pair.
            string localCacheDictationsFolderForSELiveFolder = ObjectFactory
                .GetInstance<LocalCacheFolderPathProvider>(false)
                .GetLocalCacheDictationsFolderForSubscriptionIDFolderId(liveFolderRow.SubscriptionID,
                                                                        liveFolderRow.FolderID);
            folderItem.Path = localCacheDictationsFolderForSELiveFolder;
            folderItem.DisplayName = liveFolderRow.GetFriendlyName();
            folderItem.Visible = liveFolderRow.IsVisible;
            folderItem.ShowSubfoldersInTree = liveFolderRow.IsSubfoldersVisible;
            folderItem.ShowSubfolderContents = liveFolderRow.IsSubDictationsVisible;

            return folderItem;
        }

        public SELiveFolderItem CreateFolderItem(DSAPPSETTINGS.FOLDERSRow folderRow)
        {
            Trace.LogEnter("FolderItemFactory", "CreateFolderItem");
            // A new GUID is made on each call, so two items built from the same row get different
            // keys.
            return new SELiveFolderItem(new SELiveFolderKey(0, System.Guid.NewGuid()), FolderType.VIRTUAL_FOLDER)
                       {
                           DisplayName = folderRow.FriendlyName,
                           Visible = folderRow.IsVisible,
                           ShowSubfoldersInTree = folderRow.IsSubfoldersVisible,
                           ShowSubfolderContents = folderRow.IsSubDictationsVisible,
                       };
        }

        /// <summary>
        /// Maps the live-folder type to a role-specific FolderType. For example, Suspended becomes
        /// AUTH_SUSPENDED_FOLDER for an Author and TRAN_SUSPENDED_FOLDER for any other role.
        /// General and Pending map the same way for both roles.
        /// </summary>
        private FolderType GetFolderItemType(WebDriveFolderTypes liveFolderTypeForCurrentUser)
        {
            Trace.LogEnter("FolderItemFactory", "GetFolderItemType");
            // Stays null when the type matches no case.
            FolderType folderType = null;

            // Any role other than Author uses the second switch.
            if (ApplicationInfo.I.Role == Role.Author)
            {
                switch (liveFolderTypeForCurrentUser)
                {
                    case WebDriveFolderTypes.Archive:
                        folderType = FolderType.AUTH_ARCHIVE_FOLDER;
                        break;
                    case WebDriveFolderTypes.VerificationCompleted:
                        folderType = FolderType.AUTH_FINISH_FOLDER;
                        break;
                    case WebDriveFolderTypes.General:
                        folderType = FolderType.GENERIC_FOLDER;
                        break;
                    case WebDriveFolderTypes.Pending:
                        folderType = FolderType.TRAN_PENDING_FOLDER;
                        break;
                    case WebDriveFolderTypes.Suspended:
                        folderType = FolderType.AUTH_SUSPENDED_FOLDER;
                        break;
                }
            }

            else
            {
                switch (liveFolderTypeForCurrentUser)
                {
                    case WebDriveFolderTypes.Archive:
                        folderType = FolderType.TRAN_ARCHIVE_FOLDER;
                        break;
                    case WebDriveFolderTypes.VerificationCompleted:
                        // The image converter has no branch for this type, so these folders get
                        // the default top-node image.
                        folderType = FolderType.TRANSCRIBE_FINISHED_FOLDER;
                        break;
                    case WebDriveFolderTypes.General:
                        folderType = FolderType.GENERIC_FOLDER;
                        break;
                    case WebDriveFolderTypes.Pending:
                        folderType = FolderType.TRAN_PENDING_FOLDER;
                        break;
                    case WebDriveFolderTypes.Suspended:
                        folderType = FolderType.TRAN_SUSPENDED_FOLDER;
                        break;
                }
            }
            return folderType;
        }
    }
}
