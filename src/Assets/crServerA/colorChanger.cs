/*
 * Three coroutines repaint a vehicle-style model's materials from one packed colour string. Each
 * one parses five RGB colours out of `_buildingData._colorCode` into the shared `_colorCodeR/G/B`
 * arrays. It then walks `_defaultMaterials` one frame per material, setting Standard-shader
 * properties by material-name tag. Finally it pushes the array back onto a renderer. The refresh
 * flags `_refreshColorOnce` and `_status._colorRefreshSw` are cleared on the early exit, or one
 * second after the repaint unless `_alwaysRepaintMode` is set. The three coroutines differ only in
 * the transparent ("TRSP") branch.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	/// <summary>
	/// Repaints with the TRSP material set to additive blending (One/One) and metallic 0.55.
	/// </summary>
	IEnumerator colorChange2 () {
		// If the code matches `_colorcodeLog`, no repaint is done and both refresh flags are
		// cleared at once, so the caller sees the request as finished.
		if(_colorcodeLog==_buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// The code must hold at least 45 characters: five 9-character groups of three 3-digit
		// channels. For example "100050000" gives R=1.00, G=0.50, B=0.00. A value like "150"
		// yields 1.5, since nothing clamps to 1. A shorter string makes Substring throw, and
		// non-digit text makes float.Parse throw, ending the coroutine before any material
		// changes.
		for(int i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9)  ,3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+3,3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+6,3))/100;
		}
		// Tags are matched as substrings in a fixed order, and the first match wins. A name
		// holding both "color1" and "TRSP" gets the color1 settings. "color10" also matches
		// "color1". Materials with no tag keep their current properties.
		for(int i=0 ; i<_defaultMaterials.Length ; i++){
			Material mat = _defaultMaterials[i];
			if(mat.name.IndexOf("color1") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			} else if (mat.name.IndexOf("color2") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			} else if (mat.name.IndexOf("color3") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			} else if (mat.name.IndexOf("color4") >= 0){
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			} else if (mat.name.IndexOf("color5") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",0f);
				mat.SetFloat("_GlossyReflections",0f);
				mat.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Emission is the slot-5 colour scaled up, e.g. R=0.5 becomes 0.9 when `_brighter`
				// is true and 0.6 otherwise. Values above 1 make it glow brighter than the base
				// colour.
				float boost = _brighter ? 1.8f : 1.2f;
				mat.SetColor("_EmissionColor" ,new Color(_colorCodeR[4]*boost,_colorCodeG[4]*boost,_colorCodeB[4]*boost));
			} else if (mat.name.IndexOf("JKR") >= 0 ){
				mat.color  = new Color(1.0f,0.2f,0.2f);
				mat.SetColor("_EmissionColor" ,new Color(1.3f,0.3f,0.3f));
			} else if (mat.name.IndexOf("TRSP") >= 0 ){
				// Switches the Standard shader to transparent rendering. The blend factors, ZWrite
				// off and the alpha-blend keyword must be set together, or the material keeps
				// drawing as opaque.
				mat.SetFloat("_Mode",3);
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				// A factor of 1 for both source and destination is BlendMode.One/One, so this
				// surface adds its colour onto what is behind it.
				mat.SetFloat("_SrcBlend",1.0f);
				mat.SetFloat("_DstBlend",1.0f);
				mat.SetInt("_ZWrite",0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.EnableKeyword ("_ALPHABLEND_ON");
				mat.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
				// Transparent parts reuse palette slot 2, the same colour as "color2" materials,
				// with full alpha.
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],1);
			}
			// Yielding after each material spreads the work over frames, so a renderer with N
			// materials finishes its repaint N frames later.
			yield return null;
		}
		// `_skining` selects which of the two renderers receives the edited array. The other
		// renderer is left untouched.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		// `lightEmittion` is started by name only when all four race-state conditions hold.
		// Because it is a string-started coroutine, it must be a method of this same component.
		if(commonVariables._currentPlace==1 && _status._myNumber==0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2 ){
			StartCoroutine("lightEmittion");
		}
		// In always-repaint mode the flags stay set after the repaint finishes. Otherwise they are
		// cleared only after a one-second wait, which keeps the request marked active during that
		// second.
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Same steps as `colorChange2`, except the TRSP branch sets metallic to 0.9 instead of 0.55.
	/// </summary>
	IEnumerator colorChange3 () {
		if(_colorcodeLog==_buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for(int i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9)  ,3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+3,3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+6,3))/100;
		}
		for(int i=0 ; i<_defaultMaterials.Length ; i++){
			Material mat = _defaultMaterials[i];
			if(mat.name.IndexOf("color1") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			} else if (mat.name.IndexOf("color2") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			} else if (mat.name.IndexOf("color3") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			} else if (mat.name.IndexOf("color4") >= 0){
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			} else if (mat.name.IndexOf("color5") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",0f);
				mat.SetFloat("_GlossyReflections",0f);
				mat.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				float boost = _brighter ? 1.8f : 1.2f;
				mat.SetColor("_EmissionColor" ,new Color(_colorCodeR[4]*boost,_colorCodeG[4]*boost,_colorCodeB[4]*boost));
			} else if (mat.name.IndexOf("JKR") >= 0 ){
				mat.color  = new Color(1.0f,0.2f,0.2f);
				mat.SetColor("_EmissionColor" ,new Color(1.3f,0.3f,0.3f));
			} else if (mat.name.IndexOf("TRSP") >= 0 ){
				mat.SetFloat("_Mode",3);
				// This metallic value is the only difference from `colorChange2`.
				mat.SetFloat("_Metallic",0.9f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.SetFloat("_SrcBlend",1.0f);
				mat.SetFloat("_DstBlend",1.0f);
				mat.SetInt("_ZWrite",0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.EnableKeyword ("_ALPHABLEND_ON");
				mat.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],1);
			}
			yield return null;
		}
		if(_skining){
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace==1 && _status._myNumber==0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2 ){
			StartCoroutine("lightEmittion");
		}
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Same steps as `colorChange2`, except the TRSP branch uses blend factor 2 for source and
	/// destination instead of 1.
	/// </summary>
	IEnumerator colorChange4 () {
		if(_colorcodeLog==_buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for(int i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9)  ,3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+3,3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9)+6,3))/100;
		}
		for(int i=0 ; i<_defaultMaterials.Length ; i++){
			Material mat = _defaultMaterials[i];
			if(mat.name.IndexOf("color1") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			} else if (mat.name.IndexOf("color2") >= 0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			} else if (mat.name.IndexOf("color3") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			} else if (mat.name.IndexOf("color4") >= 0){
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1f);
				mat.SetFloat("_GlossyReflections",1f);
				mat.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			} else if (mat.name.IndexOf("color5") >= 0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",0f);
				mat.SetFloat("_GlossyReflections",0f);
				mat.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				float boost = _brighter ? 1.8f : 1.2f;
				mat.SetColor("_EmissionColor" ,new Color(_colorCodeR[4]*boost,_colorCodeG[4]*boost,_colorCodeB[4]*boost));
			} else if (mat.name.IndexOf("JKR") >= 0 ){
				mat.color  = new Color(1.0f,0.2f,0.2f);
				mat.SetColor("_EmissionColor" ,new Color(1.3f,0.3f,0.3f));
			} else if (mat.name.IndexOf("TRSP") >= 0 ){
				mat.SetFloat("_Mode",3);
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				// In Unity's BlendMode enum, 2 is DstColor. Source and destination colour are
				// therefore both weighted by the colour already on screen, not simply added.
				mat.SetFloat("_SrcBlend",2.0f);
				mat.SetFloat("_DstBlend",2.0f);
				mat.SetInt("_ZWrite",0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.EnableKeyword ("_ALPHABLEND_ON");
				mat.DisableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],1);
			}
			yield return null;
		}
		if(_skining){
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace==1 && _status._myNumber==0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2 ){
			StartCoroutine("lightEmittion");
		}
		if(!commonVariables._alwaysRepaintMode){
			// The wait happens after `lightEmittion` has been started, so that coroutine runs
			// while the refresh flags are still set.
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
