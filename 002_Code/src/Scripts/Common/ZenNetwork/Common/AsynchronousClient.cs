/*
 * Declares a callback type that is handed a UnityEngine.WWW object.
 */
using System.Net.Sockets;

namespace fenvaro
{
    public delegate void WWWRequested(UnityEngine.WWW data);
}
