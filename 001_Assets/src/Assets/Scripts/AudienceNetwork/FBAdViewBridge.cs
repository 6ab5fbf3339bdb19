/*
 * Declares callback signatures for ad view events, with an optional error string; only the
 * internal variants carry an integer id.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
	public delegate void FBAdViewBridgeCallback();
	
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBAdViewBridgeErrorCallback(string error);
}
