/*
 * Callback delegates for ad views. Public variants take nothing or an error string; internal
 * variants also take an int uniqueId first.
 */
namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	public delegate void FBAdViewBridgeCallback();
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBAdViewBridgeErrorCallback(string error);
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
//--------------------------------------------------------------------------------
}
