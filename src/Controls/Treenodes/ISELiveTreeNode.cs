namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>
    /// Marks the nodes of the WebDrive part of the folder tree.
    /// </summary>
    public interface ISELiveTreeNode
    {
    }
}
