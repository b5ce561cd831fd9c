/*
 * When light effects are off, this weakens the bloom once at start: overall intensity to half,
 * glare to 90% and flare to 60%.
 */
using UnityEngine;

public class glowManage : MonoBehaviour {
	private AmplifyBloom.AmplifyBloomEffect _bloom;
	// Use this for initialization
	void Start () {
		if(!config._gLightEffects){
			_bloom = this.gameObject.GetComponent<AmplifyBloom.AmplifyBloomEffect>();
			_bloom.OverallIntensity *= 0.5f;
			_bloom.LensGlareInstance.Intensity *= 0.9f;
			_bloom.LensFlareInstance.OverallIntensity *= 0.6f;
		}
	}
}
