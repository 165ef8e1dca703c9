/*
 * Enumerations for an ad service: zone kinds, screen orientations, demographic metadata (gender,
 * education, marital status), in-app purchase engagement points and publisher-service connection
 * states. Only the two push and in-app notification enums are bit flags; the others hold one value
 * at a time.
 */
using System;
namespace AdColony {
//--------------------------------------------------------------------------------
	public enum AdZoneType {
		AdColonyZoneTypeInterstitial,
		AdColonyZoneTypeBanner,
		AdColonyZoneTypeNative
	}
//------------------------------------
	public enum AdOrientationType {
		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll
	}
//------------------------------------
	public enum AdMetadataGenderType {
		Unknown,
		Male,
		Female
	}
//------------------------------------
	public enum AdMetadataEducationLevelType {
		Unknown,
		GradeSchool,
		SomeHighSchool,
		HighSchool,
		SomeCollege,
		AssociateDegree,
		BachelorDegree,
		GraduateDegree
	}
//------------------------------------
	public enum AdMetadataMaritalStatusType {
		Unknown,
		Single,
		Married
	}
//------------------------------------
	public enum AdsIAPEngagementType {
		AdColonyIAPEngagementEndCard,
		AdColonyIAPEngagementOverlay
	}
//------------------------------------
	[Flags]
	public enum PubServicesPushNotificationType {
		/// <summary>
		/// Bit values 1, 2 and 4 combine with bitwise OR, so Badge | Alert is 5; None (0) means no
		/// bit is set.
		/// </summary>
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}
//------------------------------------
	[Flags]
	public enum PubServicesNotificationType {
		/// <summary>
		/// Flag bits: Toast | Modal is 3.
		/// </summary>
		None = 0,
		Toast = 1,
		Modal = 2
	}
//------------------------------------
	public enum PubServicesStatusType {
		Unknown,
		Unavailable,
		Connecting,
		Available,
		Invisible,
		Maintenance,
		Disabled,
		Banned
	}
//--------------------------------------------------------------------------------
}
