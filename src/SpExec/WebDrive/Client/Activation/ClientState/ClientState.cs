using System;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Activation.ClientState
{
    public enum AggregatedClientState
    {
        None,
        Unconfigured,
        Disabled,
        Offline,
        Online
    }

    /// <summary>
    /// The WebDrive client's new state and the settings that go with it.
    /// </summary>
    public class ClientStateChangedEventArgs : EventArgs
    {
        public ClientStateChangedEventArgs(AggregatedClientState clientState, DSAPPSETTINGS clientSettings)
        {
            Trace.LogEnter("ClientStateChangedEventArgs", "ClientStateChangedEventArgs", "{0}", clientState);
            ClientState = clientState;
            ClientSettings = clientSettings;
        }

        public AggregatedClientState ClientState { get; private set; }

        public DSAPPSETTINGS ClientSettings { get; private set; }
    }

    /// <summary>
    /// Tells when the WebDrive client's state changes.
    /// </summary>
    public interface IClientStateController
    {
        event Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;
    }
}
