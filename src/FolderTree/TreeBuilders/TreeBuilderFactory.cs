/*
 * Chooses the tree builder for the running application. The pending-folder-filtering KisTranscribe
 * builder is used only for the KisTranscribe level with the User role. The base builder is used
 * for every other level or role, including KisTranscribe with any other role.
 */
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Folders.FolderTree.TreeBuilders
{
    static class TreeBuilderFactory
    {
        static internal TreeBuilder CreateTreeBuilder(DSAPPSETTINGS appSettingsDS,
                                                      IFolderTreeNodeOperationPerformer treeNodeOperationPerformer)
        {
            Trace.LogEnter("TreeBuilderFactory", "CreateTreeBuilder");

            if (ApplicationInfo.I.Level == ApplicationLevel.KisTranscribe &&
                ApplicationInfo.I.Role == Role.User)
            {
                return new KisTranscribeTreeBuilder(appSettingsDS, treeNodeOperationPerformer);    
            }
            else
                return new TreeBuilder(appSettingsDS, treeNodeOperationPerformer);
        }
    }
}
