using UnityEngine;

namespace soltaLix {
	/// <summary>
	/// Holds the social profile of the player (name and picture). ProfileCustom copies it into the
	/// saved profile on each refresh.
	/// </summary>
	public class MnFacebook : Singleton<MnFacebook> {
		public ProfileSocial profile = new ProfileSocial();
	}
}
