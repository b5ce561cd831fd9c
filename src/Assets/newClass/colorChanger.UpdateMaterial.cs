/*
 * Three coroutines decode the color string in _buildingData._colorCode into five RGB slots and
 * restyle each material in _defaultMaterials according to a tag in its name, handling one material
 * per frame. The finished array is then assigned to either _renderer or _renderer2. All three
 * share the _colorCodeR/G/B arrays and the refresh flags _refreshColorOnce and
 * _status._colorRefreshSw, and each normal exit path clears both flags. The three variants differ
 * only in the destination blend they give "TRSP" materials.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class colorChanger : MonoBehaviour{


	/// <summary>
	/// Runs as a coroutine over several frames. It takes about one frame per material, plus a
	/// one-second hold unless always-repaint mode is on.
	/// </summary>
	IEnumerator updateMaterial () {

		// A code equal to _colorcodeLog means there is nothing to repaint. Clearing both flags
		// here keeps a refresh request from staying pending when the code is unchanged.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// The code is read as five consecutive 9-character slots, one per material tag color1 to
		// color5. Each slot holds three 3-digit groups for R, G and B. The string must therefore
		// be at least 45 characters, or Substring throws. A non-digit group makes float.Parse
		// throw, and in either case the flags are left set.
		for (var rsa = 0; rsa < 5; rsa++) {
			// Each group is divided by 100, so "100" becomes 1.0 and "050" becomes 0.5. For
			// example, the slot "100050000" gives R=1.0, G=0.5, B=0.0. A group above "100" yields
			// a component above 1.
			_colorCodeR[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9, 3))/100;
			_colorCodeG[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+3, 3))/100;
			_colorCodeB[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+6, 3))/100;
		}

		// The checks are an else-if chain, so only the first tag found in a material's name
		// applies. A name containing both "color1" and "TRSP" gets only the color1 settings. Names
		// with none of the tags are left unchanged.
		for (int sa = 0; sa < _defaultMaterials.Length; sa++) {
			if (_defaultMaterials [sa].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.98f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				// Slot 0 of the parsed code becomes the albedo color of color1 materials. The slot
				// index is always the tag number minus one, for color1 through color5.
				_defaultMaterials [sa].color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			} else
			if (_defaultMaterials [sa].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				// Unlike color1 to color4, color5 turns off specular highlights and glossy
				// reflections, and it is the only tag that also sets an emission color.
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				// The emission is the slot-4 color scaled by 1.8 when _brighter is set, otherwise
				// by 1.2. For example, R=0.5 gives emission R of 0.9 or 0.6. Components can exceed
				// 1, which an emission color accepts.
				if (_brighter) {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.8f, _colorCodeG[4]*1.8f, _colorCodeB[4]*1.8f));
				} else {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2f, _colorCodeG[4]*1.2f, _colorCodeB[4]*1.2f));
				}
			} else
				if (_defaultMaterials [sa].name.IndexOf ("JKR") >= 0) {
				// "JKR" materials ignore the color code entirely and always get a fixed red base
				// color with a stronger red emission.
				_defaultMaterials [sa].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials [sa].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
			} else
				if (_defaultMaterials [sa].name.IndexOf ("TRSP") >= 0) {
				// This switches the Standard shader's rendering mode to Transparent. Setting _Mode
				// alone does not change how the material draws, so the blend factors, ZWrite,
				// keywords and render queue are all set by hand in the lines that follow. Only
				// _ALPHAPREMULTIPLY_ON is left enabled.
				_defaultMaterials [sa].SetFloat ("_Mode", 3);
				_defaultMaterials[sa].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				// In this variant the destination blend is OneMinusSrcColor. The other two
				// coroutines use different values here.
				_defaultMaterials[sa].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcColor);
				_defaultMaterials[sa].SetInt("_ZWrite", 0);
				_defaultMaterials[sa].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[sa].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[sa].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				// Queue 3000 puts these materials in the transparent queue, so they draw after
				// opaque geometry.
				_defaultMaterials[sa].renderQueue = 3000;
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				// Transparent parts reuse slot 1, the color2 color, at alpha 0.2.
				_defaultMaterials[sa].SetColor("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1],0.2f));
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
			}
            // Yielding after each material spreads the work across frames. A renderer with 8
            // materials takes 8 frames before the array is assigned below.
            yield return null;
		}

		// The edited array only reaches the screen through this assignment. Until then, the
		// renderer keeps whatever array it held before. _skining selects which of the two
		// renderers receives it.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

        // The lightEmittion coroutine is started by name, on this same component. It runs only
        // when _currentPlace is 1, _status._myNumber is 0, debug race mode is off and
        // _cv_raceStatus is below 2.
        if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
            StartCoroutine("lightEmittion");
        }

        // In always-repaint mode the flags are cleared at once, so another refresh can begin on
        // the next request.
        if (commonVariables._alwaysRepaintMode){
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
			yield break;
		}

		// Otherwise both flags stay set for one more second after the materials are applied, and
		// are cleared only once that wait is over.
		yield return new WaitForSeconds (1);

		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}


	/// <summary>
	/// This matches updateMaterial step for step, except that "TRSP" materials get SrcAlpha as
	/// their destination blend.
	/// </summary>
	IEnumerator updateMaterialDields () {


		// The same unchanged-code check applies here: nothing is parsed or repainted, and both
		// flags are cleared before returning.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// The parse follows the same 45-character layout of five 9-character R/G/B slots, each
		// 3-digit group divided by 100.
		for (var rsa = 0; rsa < 5; rsa++) {
			_colorCodeR[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9, 3))/100;
			_colorCodeG[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+3, 3))/100;
			_colorCodeB[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+6, 3))/100;
		}


		for (int sa = 0; sa < _defaultMaterials.Length; sa++) {
			if (_defaultMaterials [sa].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.98f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			} else
			if (_defaultMaterials [sa].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if (_brighter) {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.8f, _colorCodeG[4]*1.8f, _colorCodeB[4]*1.8f));
				} else {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2f, _colorCodeG[4]*1.2f, _colorCodeB[4]*1.2f));
				}
			} else
				if (_defaultMaterials [sa].name.IndexOf ("JKR") >= 0) {
				_defaultMaterials [sa].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials [sa].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
			} else
				if (_defaultMaterials [sa].name.IndexOf ("TRSP") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Mode", 3);
				_defaultMaterials[sa].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				// Here the destination factor equals the source factor, SrcAlpha, instead of
				// OneMinusSrcColor.
				_defaultMaterials[sa].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[sa].SetInt("_ZWrite", 0);
				_defaultMaterials[sa].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[sa].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[sa].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[sa].renderQueue = 3000;
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[sa].SetColor("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1],0.2f));
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
			}
            // The same one-material-per-frame pacing is used before the array is assigned to a
            // renderer.
            yield return null;
		}

		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

        // The same four conditions gate the start of lightEmittion here.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
            StartCoroutine("lightEmittion");
        }

        if (commonVariables._alwaysRepaintMode){
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
			yield break;
		}

		yield return new WaitForSeconds (1);

		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

	/// <summary>
	/// This again follows updateMaterial's sequence, differing only in how the destination blend of
	/// "TRSP" materials is written.
	/// </summary>
	IEnumerator updateMaterialMatch_Bridge () {


		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}


		// This is the same decoding of five 9-character slots, with the same 45-character minimum
		// and exceptions on a short or non-numeric code.
		for (var rsa = 0; rsa < 5; rsa++) {
			_colorCodeR[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9, 3))/100;
			_colorCodeG[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+3, 3))/100;
			_colorCodeB[rsa] = float.Parse (_buildingData._colorCode.Substring (rsa*9+6, 3))/100;
		}

		for (int sa = 0; sa < _defaultMaterials.Length; sa++) {
			if (_defaultMaterials [sa].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.98f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			} else
			if (_defaultMaterials [sa].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			} else
				if (_defaultMaterials [sa].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials [sa].color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if (_brighter) {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.8f, _colorCodeG[4]*1.8f, _colorCodeB[4]*1.8f));
				} else {
					_defaultMaterials[sa].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2f, _colorCodeG[4]*1.2f, _colorCodeB[4]*1.2f));
				}
			} else
				if (_defaultMaterials [sa].name.IndexOf ("JKR") >= 0) {
				_defaultMaterials [sa].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials [sa].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
			} else
				if (_defaultMaterials [sa].name.IndexOf ("TRSP") >= 0) {
				_defaultMaterials [sa].SetFloat ("_Mode", 3);
				_defaultMaterials[sa].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				// This variant writes the destination blend with SetFloat and a literal value
				// rather than with SetInt and a BlendMode member.
				_defaultMaterials[sa].SetFloat("_DstBlend", 4.5f);
				_defaultMaterials[sa].SetInt("_ZWrite", 0);
				_defaultMaterials[sa].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[sa].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[sa].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[sa].renderQueue = 3000;
				_defaultMaterials [sa].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [sa].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[sa].SetColor("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1],0.2f));
				_defaultMaterials [sa].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [sa].SetFloat ("_GlossyReflections", 1f);
			}
            // One material per frame again, with the renderer receiving the array only after the
            // loop ends.
            yield return null;
		}

		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

        if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
            StartCoroutine("lightEmittion");
        }

        // The flags are cleared immediately in always-repaint mode. Otherwise the one-second hold
        // below applies before they are cleared.
        if (commonVariables._alwaysRepaintMode){
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
			yield break;
		}

		yield return new WaitForSeconds (1);

		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}



}
