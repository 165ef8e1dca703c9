/*
 * Three ad view sizes, and a callback reporting whether native ad validation succeeded as one
 * bool.
 */
namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	public enum AdSize {
		BANNER_HEIGHT_50,
		BANNER_HEIGHT_90,
		RECTANGLE_HEIGHT_250
	}
//--------------------------------------------------------------------------------
	public delegate void FBNativeAdHandlerValidationCallback(bool success);
//--------------------------------------------------------------------------------
}
