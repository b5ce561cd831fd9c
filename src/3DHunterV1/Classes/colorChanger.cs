/*
 * Parses a colour code string from _buildingData into five RGB colours and applies them, together
 * with fixed metallic, gloss and emission values, to each material in _defaultMaterials, choosing
 * the settings by a substring of the material's name. Each material is handled in its own frame,
 * and then the whole array is assigned to one of two renderers. The two coroutines share the
 * _colorcodeLog comparison, the _colorCodeR/G/B buffers and the _refreshColorOnce and
 * _status._colorRefreshSw flags. They differ only in the _Mode value given to "TRSP" materials.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	/// <summary>
	/// When the code equals _colorcodeLog, nothing is repainted, but both refresh flags are still
	/// cleared so they do not stay set.
	/// </summary>
	IEnumerator colorChangeScreen() {		
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		// Each of the five colours takes 9 characters: three 3-digit components divided by 100.
		// For example, the segment "100050000" gives R 1.0, G 0.5 and B 0.0. The code needs at
		// least 45 characters of digits, or Substring or float.Parse throws. Values above 100 give
		// components above 1.
		for(int t = 0; t < 5; t++) {
			_colorCodeR[t] = float.Parse( _buildingData._colorCode.Substring( t * 9, 3 ) ) / 100;
			_colorCodeG[t] = float.Parse( _buildingData._colorCode.Substring( t * 9 + 3, 3 )) / 100;
			_colorCodeB[t] = float.Parse( _buildingData._colorCode.Substring( t * 9 + 6, 3 )) / 100;
		}		
		// The branches are tested in order and the first name match wins. A name that contains
		// both "color2" and "TRSP" gets only the color2 settings. IndexOf also matches longer
		// names, so "color1" matches "color10".
		for (int r = 0; r < _defaultMaterials.Length; r++) {

			if (_defaultMaterials [r].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.98f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);

			} else if (_defaultMaterials [r].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);

			} else if (_defaultMaterials [r].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);

			} else if (_defaultMaterials [r].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);

			} else if (_defaultMaterials [r].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				// The emission is the slot-5 colour scaled by 1.8 when _brighter is set, otherwise
				// by 1.2. For example, R 0.5 gives 0.9 or 0.6.
				if (_brighter) {
					_defaultMaterials [r].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials [r].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}

			} else if (_defaultMaterials [r].name.IndexOf ("JKR") >= 0) {
				// "JKR" materials ignore the colour code and get a fixed red, with emission
				// components that may exceed 1.
				_defaultMaterials [r].color = new Color (1.0f, 0.2f, 0.2f);
				_defaultMaterials [r].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));

			} else if (_defaultMaterials [r].name.IndexOf ("TRSP") >= 0) {
				// "TRSP" materials reuse colour slot 2 (index 1). Setting the Standard shader's
				// _Mode float alone does not change its blend state, so the blend factors, ZWrite
				// and the alpha keywords are set explicitly here.
				_defaultMaterials [r].SetFloat ("_Mode", 3f);
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials [r].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
				_defaultMaterials [r].SetInt ("_ZWrite", 0);
				_defaultMaterials [r].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials [r].EnableKeyword ("_ALPHABLEND_ON");
				_defaultMaterials [r].DisableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials [r].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			}
			// Yielding after each material spreads the work over as many frames as there are
			// materials. The renderer does not get the new array until the loop ends.
			yield return null;
		}
		// _skining chooses which renderer receives the edited material array.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// lightEmittion starts only when all four conditions hold: _currentPlace is 1, _myNumber
		// is 0, debug race mode is off and _cv_raceStatus is below 2.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine("lightEmittion");
		}

		// In always-repaint mode the coroutine ends here without clearing _colorRefreshSw or
		// _refreshColorOnce, so both stay set.
		if (commonVariables._alwaysRepaintMode) {		
			yield break;
		}
		
		// Otherwise the flags are cleared only after a one-second delay, which holds them set for
		// that second after the materials are applied.
		yield return new WaitForSeconds( 1.0f );
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

	/// <summary>
	/// Same steps as colorChangeScreen: the same early exit, parsing, per-frame material loop,
	/// renderer choice and flag handling. The only difference is the _Mode written for "TRSP"
	/// materials.
	/// </summary>
	IEnumerator colorChangeScreenFade() {		
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for(int t = 0; t < 5; t++) {
			_colorCodeR[t] = float.Parse( _buildingData._colorCode.Substring( t * 9, 3 ) ) / 100;
			_colorCodeG[t] = float.Parse( _buildingData._colorCode.Substring( t * 9 + 3, 3 )) / 100;
			_colorCodeB[t] = float.Parse( _buildingData._colorCode.Substring( t * 9 + 6, 3 )) / 100;
		}		
		for (int r = 0; r < _defaultMaterials.Length; r++) {

			if (_defaultMaterials [r].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.98f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);

			} else if (_defaultMaterials [r].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);

			} else if (_defaultMaterials [r].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);

			} else if (_defaultMaterials [r].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);

			} else if (_defaultMaterials [r].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [r].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials [r].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				if (_brighter) {
					_defaultMaterials [r].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials [r].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}

			} else if (_defaultMaterials [r].name.IndexOf ("JKR") >= 0) {
				_defaultMaterials [r].color = new Color (1.0f, 0.2f, 0.2f);
				_defaultMaterials [r].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));

			} else if (_defaultMaterials [r].name.IndexOf ("TRSP") >= 0) {
				// _Mode is 2 here instead of 3. The blend factors, ZWrite and keywords that follow
				// are the same as in colorChangeScreen.
				_defaultMaterials [r].SetFloat ("_Mode", 2f);
				_defaultMaterials [r].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [r].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [r].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials [r].SetFloat ("_GlossyReflections", 1.0f);
				_defaultMaterials [r].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials [r].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
				_defaultMaterials [r].SetInt ("_ZWrite", 0);
				_defaultMaterials [r].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials [r].EnableKeyword ("_ALPHABLEND_ON");
				_defaultMaterials [r].DisableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials [r].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			}
			// One material is handled per frame, as in colorChangeScreen.
			yield return null;
		}
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// Uses the same four-part condition for starting lightEmittion as colorChangeScreen.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine("lightEmittion");
		}

		// As in colorChangeScreen, always-repaint mode leaves both refresh flags set.
		if (commonVariables._alwaysRepaintMode) {		
			yield break;
		}
		
		// The flags are cleared after one second, as in colorChangeScreen.
		yield return new WaitForSeconds( 1.0f );
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}
}
