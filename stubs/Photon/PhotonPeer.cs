// Stand-in for ExitGames.Client.Photon.PhotonPeer (Photon client): a peer that reaches no server; a connect fails in the next Service().
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        private readonly IPhotonPeerListener _listener;
        private bool _connecting;

        /// <summary>
        /// protobuf-net's protocolType is ignored here; Photon picks its transport by it.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            _listener = listener;
        }

        public int DisconnectTimeout { get; set; } = 10000;
        public int SentCountAllowance { get; set; } = 7;
        public int MaximumTransferUnit { get; set; } = 1200;

        public bool Connect(string serverAddress, string applicationName)
        {
            _connecting = true;
            return true;
        }

        public void Service()
        {
            if (!_connecting) return;
            _connecting = false;
            _listener.OnStatusChanged(StatusCode.ExceptionOnConnect);
        }

        public void Disconnect()
        {
            _connecting = false;
        }

        public bool SendOutgoingCommands() { return false; }

        public bool EstablishEncryption() { return false; }

        /// <summary>
        /// Always false: nothing is queued, unlike Photon when connected.
        /// </summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable) { return false; }
    }
}
