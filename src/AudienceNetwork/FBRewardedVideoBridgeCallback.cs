/*
 * Rewarded video callback delegates. Public ones take no arguments or an error string; the
 * internal counterparts put an int uniqueId before those same arguments.
 */
using UnityEngine;

namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	public delegate void FBRewardedVideoAdBridgeCallback();
	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
//--------------------------------------------------------------------------------
}
