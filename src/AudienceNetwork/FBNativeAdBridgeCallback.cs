/*
 * Native ad callback delegates. Public forms take nothing or an error string; internal forms add
 * an int uniqueId as first argument.
 */
namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	public delegate void FBNativeAdBridgeCallback();
	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBNativeAdBridgeErrorCallback(string error);
	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
//--------------------------------------------------------------------------------
}
