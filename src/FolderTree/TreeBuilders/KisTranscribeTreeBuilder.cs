/*
 * Narrows the folder tree for one product mode. On top of the base product check, it drops every
 * live folder whose type for the current user is Pending. The one exception is a single pending
 * folder named by a one-entry settings dictionary that maps a subscription ID to a folder GUID.
 * The constructor reads that setting once, and the filter and its helper reuse it for every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Folders.FolderTree.TreeBuilders
{
    /// <summary>
    /// Hides the current user's pending folders unless exactly one is named in the
    /// settings.
    /// </summary>
    class KisTranscribeTreeBuilder : TreeBuilder
    {
        /// <summary>
        /// True only when the setting was read and holds exactly one entry; with zero or several
        /// entries, every pending folder is hidden.
        /// </summary>
        private bool _allowPendingFolderForTranscribe;
        private Dictionary<int, Guid> _transcribePendingFolderSpecification;

        public KisTranscribeTreeBuilder(DSAPPSETTINGS appSettingsDS, IFolderTreeNodeOperationPerformer treeNodeOperationPerformer)
            : base(appSettingsDS, treeNodeOperationPerformer)
        {
            Trace.LogEnter("KisTranscribeTreeBuilder", "KisTranscribeTreeBuilder");

            _transcribePendingFolderSpecification = null;

            // Any exception while reading the setting is swallowed, leaving the dictionary null
            // and the flag false, so pending folders stay hidden.
            try
            {
                _transcribePendingFolderSpecification = _appSettingsDS.APPSETTINGS.GetSettingDictionary("WebDrive_TranscribePendingFolder");
            }
            catch
            {}

            if (_transcribePendingFolderSpecification != null && _transcribePendingFolderSpecification.Count == 1)
                _allowPendingFolderForTranscribe = true;
        }

        protected override bool IsValidFolderForCurrentProduct(DSAPPSETTINGS.LIVEFOLDERSRow liveFolderRow)
        {
            Trace.LogEnter("KisTranscribeTreeBuilder", "IsValidFolderForCurrentProduct");

            bool isValid = base.IsValidFolderForCurrentProduct(liveFolderRow);

            // Only rows that already pass the base check and are Pending get narrowed further;
            // every other row keeps the base result.
            if (isValid && (WebDriveFolderTypes)liveFolderRow.FolderTypeForCurrentUser == WebDriveFolderTypes.Pending)
            {
                if (!_allowPendingFolderForTranscribe)
                    isValid = false;
                else
                    isValid = IsConfiguredPendingFolderForTranscribe(liveFolderRow);
            }

            return isValid;
        }

        protected virtual bool IsConfiguredPendingFolderForTranscribe(DSAPPSETTINGS.LIVEFOLDERSRow liveFolderRow)
        {
            Trace.LogEnter("KisTranscribeTreeBuilder", "IsConfiguredPendingFolderForTranscribe");

            // Taking First of the keys and of the values is only reached when the dictionary has
            // exactly one entry, so both come from the same pair; for example, with {7: g} only
            // the pending row with SubscriptionID 7 and FolderID g is kept.
            return liveFolderRow.SubscriptionID == _transcribePendingFolderSpecification.Keys.First() &&
                   liveFolderRow.FolderID == _transcribePendingFolderSpecification.Values.First();
        }
    }
}
