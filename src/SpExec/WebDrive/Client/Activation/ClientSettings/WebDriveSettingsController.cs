namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Holds the client's current settings; the host registers its instance with the ObjectFactory.
    /// </summary>
    public class WebDriveSettingsController
    {
        public DSAPPSETTINGS Settings { get; set; }
    }
}
