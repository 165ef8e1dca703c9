/*
 * On Awake, copies the inspector's ambient colour, skybox material and flare settings into the
 * scene-wide RenderSettings.
 */
using UnityEngine;

public class LightSetup : MonoBehaviour {

	public Color ambientLight;
	public Material skybox;
	public float flareStrength;
	public float flareFadeSpeed;

	void Awake () {
		RenderSettings.ambientLight = ambientLight;
		RenderSettings.skybox = skybox;
		RenderSettings.flareStrength = flareStrength;
		RenderSettings.flareFadeSpeed = flareFadeSpeed;
	}
}
