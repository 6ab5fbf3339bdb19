/*
 * Declares callback signatures for interstitial ad events: the internal variants also carry an
 * integer id, the public ones do not.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
	public delegate void FBInterstitialAdBridgeCallback();
	
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
