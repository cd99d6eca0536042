/*
 * Picks the tree-node image for a folder from its folder type, whether it is online, and whether
 * it is indented. Each image is wrapped in a Lazy, so a resource is loaded only when first
 * requested and then reused by that converter instance. GetImage tests groups of folder types in a
 * fixed order, and any type it does not match falls through to GetDefaultImage. Archive, finish,
 * to-do and general images depend only on the online flag. Pending and suspended images also
 * depend on the indented flag.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Folders.Resources;
using System.Drawing;


namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    public class FolderTypeOnlineStateToImageConverter
    {
        /// <summary>
        /// These two top-node images are returned only by GetDefaultImage, which uses the default
        /// one when online and the offline one when offline.
        /// </summary>
        internal Lazy<Image> WebDriveTopNodeDefault = new Lazy<Image>(() => WebDriveFolderImages.WebDriveTopNode_Default);
        internal Lazy<Image> WebDriveTopNodeOffline = new Lazy<Image>(() => WebDriveFolderImages.WebDriveTopNode_Offline);

        /// <summary>
        /// Each Lazy is built with only a factory, so it uses the default thread-safe mode and
        /// every caller of one converter gets the same Image object.
        /// </summary>
        internal Lazy<Image> WebDrive_Archive_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Archive_Online);
        internal Lazy<Image> WebDrive_Archive_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Archive_Offline);
        internal Lazy<Image> WebDrive_Pending_Online_Indented = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Pending_Online_Indented);
        internal Lazy<Image> WebDrive_Pending_Offline_Indented = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Pending_Offline_Indented);
        internal Lazy<Image> WebDrive_Pending_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Pending_Online);
        internal Lazy<Image> WebDrive_Pending_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Pending_Offline);
        internal Lazy<Image> WebDrive_Suspended_Online_Indented = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Suspended_Online_Indented);
        internal Lazy<Image> WebDrive_Suspended_Offline_Indented = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Suspended_Offline_Indented);
        internal Lazy<Image> WebDrive_Suspended_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Suspended_Online);
        internal Lazy<Image> WebDrive_Suspended_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Suspended_Offline);
        internal Lazy<Image> WebDrive_Finish_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Finish_Online);
        internal Lazy<Image> WebDrive_Finish_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_Finish_Offline);
        internal Lazy<Image> WebDrive_ToDo_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_ToDo_Online);
        internal Lazy<Image> WebDrive_ToDo_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_ToDo_Offline);
        internal Lazy<Image> WebDrive_General_Online = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_General_Online);
        internal Lazy<Image> WebDrive_General_Offline = new Lazy<Image>(() => WebDriveFolderImages.WebDrive_General_Offline);

        /// <summary>
        /// For example, TRAN_SUSPENDED_FOLDER with isOnline false and isIndented true skips the
        /// archive and pending tests and returns WebDrive_Suspended_Offline_Indented.
        /// </summary>
        public Image GetImage(FolderType folderType, bool isOnline, bool isIndented)
        {
            // The author and transcriptionist archive types share one image pair.
            if (folderType == FolderType.AUTH_ARCHIVE_FOLDER || folderType == FolderType.TRAN_ARCHIVE_FOLDER)
                return (isOnline ? WebDrive_Archive_Online : WebDrive_Archive_Offline).Value;

            // Only the pending and suspended groups read isIndented; every other branch ignores
            // it.
            if (folderType == FolderType.TRAN_PENDING_FOLDER)
            {
                if (isOnline)
                    return (isIndented ? WebDrive_Pending_Online_Indented : WebDrive_Pending_Online).Value;
                else
                    return (isIndented ? WebDrive_Pending_Offline_Indented : WebDrive_Pending_Offline).Value;
            }

            // Both the author and transcriptionist suspended types use the same four images.
            if (folderType == FolderType.TRAN_SUSPENDED_FOLDER || folderType == FolderType.AUTH_SUSPENDED_FOLDER)
            {
                if (isOnline)
                    return (isIndented ? WebDrive_Suspended_Online_Indented : WebDrive_Suspended_Online).Value;
                else
                    return (isIndented ? WebDrive_Suspended_Offline_Indented : WebDrive_Suspended_Offline).Value;
            }

            // Only AUTH_FINISH_FOLDER is matched here, so TRANSCRIBE_FINISHED_FOLDER reaches the
            // default top-node image.
            if (folderType == FolderType.AUTH_FINISH_FOLDER)
                return (isOnline ? WebDrive_Finish_Online : WebDrive_Finish_Offline).Value;

            // Virtual folders are drawn with the to-do image pair.
            if (folderType == FolderType.VIRTUAL_FOLDER)
                return (isOnline ? WebDrive_ToDo_Online : WebDrive_ToDo_Offline).Value;

            if (folderType == FolderType.GENERIC_FOLDER || folderType == FolderType.PUREPHYS_FOLDER)
                return (isOnline ? WebDrive_General_Online : WebDrive_General_Offline).Value;

            // Every folder type not tested above gets the top-node image for its online state.
            return GetDefaultImage(isOnline);
        }

        public Image GetDefaultImage(bool isOnline)
        {
            return (isOnline ? WebDriveTopNodeDefault : WebDriveTopNodeOffline).Value;
        }
        
    }
}
