namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>
    /// Interface for online offline behaviors
    /// </summary>
    public interface IOnlineOfflineBehaviour : IGroupViewModeAdjustable
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is online.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is online; otherwise, <c>false</c>.
        /// </value>
        bool IsOnline { get; set; }
         
    }
}
