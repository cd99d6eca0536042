using System;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Names a WebDrive folder by subscription and folder; the same pair always gives the same
    /// FolderKey.
    /// </summary>
    public class SELiveFolderKey
    {
        public SELiveFolderKey(int subscriptionID, Guid folderID)
        {
            Trace.LogEnter("SELiveFolderKey", "SELiveFolderKey", "{0}, {1}", subscriptionID, folderID);
            SubscriptionID = subscriptionID;
            FolderID = folderID;
        }

        public int SubscriptionID { get; private set; }

        public Guid FolderID { get; private set; }

        public string FolderKey
        {
            get { return SubscriptionID + "_" + FolderID; }
        }
    }
}
