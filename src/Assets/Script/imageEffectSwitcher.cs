/*
 * Enables image effects once at start from config: SSAO when set or in the "mainMenu" scene,
 * antialiasing when set, and Beautify only at quality 2 when assigned.
 */
using UnityEngine;

public class imageEffectSwitcher : MonoBehaviour {
	public UnityStandardAssets.ImageEffects.Antialiasing _antialias;
	public UnityStandardAssets.CinematicEffects.AmbientOcclusion _ssao;
	public BeautifyEffect.Beautify _beautify;
	// Use this for initialization
	void Start () {
		if(config._gSSAO || Application.loadedLevelName == "mainMenu"){
			_ssao.enabled = true;
		}
		if(config._gAntialias){
			_antialias.enabled = true;
		}
		if(config._gBaseQuality == 2 && _beautify != null){
			_beautify.enabled = true;
		}
	}
}
