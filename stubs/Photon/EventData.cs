// Stand-in for ExitGames.Client.Photon.EventData and OperationResponse (Photon client): what a server event carries.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();
    }

    public class OperationResponse
    {
    }
}
