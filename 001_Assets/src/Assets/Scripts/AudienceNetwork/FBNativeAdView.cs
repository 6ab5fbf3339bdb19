/*
 * Declares native ad callback signatures: internal variants carry an integer id, public ones omit
 * it, and the validation callback receives a success flag.
 */
using UnityEngine;

namespace AudienceNetwork
{
	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
	public delegate void FBNativeAdBridgeCallback();

	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBNativeAdBridgeErrorCallback(string error);

	public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
