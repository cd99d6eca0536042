using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    public class SELiveClientSettingsCompareResult
    {
        public bool Changed { get; set; }
    }

    /// <summary>
    /// Tells whether the WebDrive settings changed between two states of the client.
    /// </summary>
    public class SELiveClientSettingsChangeComparer
    {
        private DSAPPSETTINGS _previous;
        private DSAPPSETTINGS _current;

        public void Initialize(DSAPPSETTINGS previous, DSAPPSETTINGS current)
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "Initialize");
            _previous = previous;
            _current = current;
        }

        /// <summary>
        /// Changed when just one of the two is null, or when any table's rows or values differ.
        /// </summary>
        public SELiveClientSettingsCompareResult Compare()
        {
            Trace.LogEnter("SELiveClientSettingsChangeComparer", "Compare");
            bool changed = (_previous == null) != (_current == null);
            if (!changed && _previous != null)
                changed = _previous.GetXml() != _current.GetXml();
            return new SELiveClientSettingsCompareResult { Changed = changed };
        }
    }
}
