/*
 * Callback delegates for interstitial ads. Public forms take nothing or an error string; internal
 * forms put an int uniqueId before those arguments.
 */
namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	public delegate void FBInterstitialAdBridgeCallback();
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
//--------------------------------------------------------------------------------
}
