/*
 * Internal settings contract with two calls, each taking one string: a device ID and a URL prefix.
 */
using UnityEngine;

namespace AudienceNetwork {
//--------------------------------------------------------------------------------
	internal interface IAdSettingsBridge {
		void addTestDevice(string deviceID);
		void setUrlPrefix(string urlPrefix);
	}
//--------------------------------------------------------------------------------
}
