/*
 * Recolors a model's materials from a packed color-code string, spreading the work over frames as
 * a coroutine. Each of the three coroutines parses five RGB slots out of _buildingData._colorCode
 * into the shared _colorCodeR/G/B arrays. It then edits each entry of _defaultMaterials according
 * to a keyword in its name and hands the array to _renderer or _renderer2, depending on _skining.
 * They differ only in the Metallic and Glossiness given to color1 and color4 materials.
 * _refreshColorOnce and _status._colorRefreshSw are cleared on the early exit and, outside
 * always-repaint mode, one second after the materials are assigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public partial class colorChanger : MonoBehaviour {
	
	/// <summary>
	/// Variant where color1 materials get Metallic 0.98 and Glossiness 1, and color4 materials get
	/// Glossiness 0.438. It yields once per material, so it has to be run through StartCoroutine
	/// rather than called directly.
	/// </summary>
	IEnumerator manageColor () {		
		// When the code equals _colorcodeLog, nothing is parsed or edited; only the two refresh
		// flags are cleared, so a later refresh request can start again.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		// The code is read as five fixed 9-character groups, each holding three 3-digit fields for
		// R, G and B, so it needs at least 45 characters; a shorter string makes Substring throw
		// and ends the coroutine. The loop runs i = 0 to 4 inclusive, so the three arrays need at
		// least five entries.
		for (int i = 0; i <= 4; i++) {
			// Each field is divided by 100, so "100" gives 1.0 and "050" gives 0.5; for example
			// the group "100050000" yields the slot (1.0, 0.5, 0.0). Fields above 100 give
			// channels above 1, and non-numeric text makes float.Parse throw.
			_colorCodeR[i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f;
		}

		for (int i2 = 0; i2 < _defaultMaterials.Length; i2++) {
			// Keywords are tested in this fixed order and only the first match applies, so a name
			// containing both "color1" and "TRSP" gets only the color1 settings; "color1" also
			// matches inside "color10". Materials matching no keyword are left as they are but
			// still take a frame.
			if (_defaultMaterials[i2].name.IndexOf ("color1") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.98f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				// Slot 0 is the base color here; the METAL branch reuses the same slot as its
				// specular tint.
				_defaultMaterials[i2].color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color2") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color3") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color4") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color5") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				// Emission is the slot 4 color scaled by 1.8 when _brighter is set, else by 1.2; a
				// red channel of 0.5 becomes 0.9 or 0.6, and a channel of 0.7 or more exceeds 1
				// with the 1.8 factor.
				if (_brighter) {
					_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}
			}
			else if (_defaultMaterials[i2].name.IndexOf ("JKR") >= 0) {
				// A fixed red that ignores the color code; the emission red channel of 1.3 is
				// above 1.
				_defaultMaterials[i2].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			}
			else if (_defaultMaterials[i2].name.IndexOf ("TRSP") >= 0) {
				// Puts the material into the Standard shader's transparent setup: _Mode 3 plus
				// SrcAlpha/OneMinusSrcAlpha blending, no depth writes, the premultiplied-alpha
				// keyword and render queue 3000. Setting _Mode by itself does not change
				// rendering, so the blend values, keywords and queue all have to be set together.
				_defaultMaterials[i2].SetFloat ("_Mode", 3f);
				_defaultMaterials[i2].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[i2].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i2].SetInt ("_ZWrite", 0);
				_defaultMaterials[i2].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials[i2].DisableKeyword ("_ALPHABLEND_ON");
				_defaultMaterials[i2].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i2].renderQueue = 3000;
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.6f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				// Tinted with slot 1 at alpha 0.7, so the surface stays partly see-through.
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("LCD") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				// Slot 2 darkened to 35 percent of its value; a channel of 0.8 becomes 0.28.
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("CLTH") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.5f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
				// Slot 3 with gloss, highlights and reflections all off, giving a matte surface.
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));
			}
			else if (_defaultMaterials[i2].name.IndexOf ("METAL") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.8f);
				// Albedo is black and the visible tint comes from _SpecColor set to slot 0, which
				// only shows on a shader that reads _SpecColor; Metallic is not set in this
				// branch.
				_defaultMaterials[i2].SetColor ("_Color", new Color (0f, 0f, 0f, 1f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].SetColor ("_SpecColor", new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0], 1f));
			}

			// One frame per material, so an array of N materials takes N frames, and the renderer
			// keeps its previous material array until the loop ends.
			yield return null;
		}
		// _skining picks which renderer receives the edited array; the other renderer is left
		// untouched.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		}
		else {
			_renderer2.materials = _defaultMaterials;
		}
		// lightEmittion starts only on the main ground place, for _status._myNumber 0, outside
		// debug race mode and while _cv_raceStatus is below 2. It is started by name, so
		// StopCoroutine with the same string can stop it.
		if (commonVariables._currentPlace == (int)places.mainGround) {
			if (_status._myNumber == 0 && !config._debugRaceMode) {
				if (commonVariables._cv_raceStatus < 2) {
					StartCoroutine ("lightEmittion");
				}
			}
		}

		// In always-repaint mode both flags stay set after the run. Otherwise they are cleared
		// after one second of scaled game time, so a Time.timeScale of 0 keeps them set.
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
	
	/// <summary>
	/// Same flow as manageColor, but each material is held in a local and the emission choice
	/// becomes one multiplier; color1 and color4 both get Metallic 0.8 and Glossiness 0.43 here.
	/// </summary>
	IEnumerator manageColor2 () {
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for (int i = 0; i <= 4; i++) {
			_colorCodeR[i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f;
		}
		
		for (int i2 = 0; i2 < _defaultMaterials.Length; i2++) {
			// mat refers to the same object as the array entry, so every edit below lands on
			// _defaultMaterials and reaches the renderer with the array.
			Material mat = _defaultMaterials[i2];
			if (mat.name.IndexOf ("color1") >= 0) {
				mat.SetFloat ("_Metallic", 0.8f);
				mat.SetFloat ("_Glossiness", 0.43f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (mat.name.IndexOf ("color2") >= 0) {
				mat.SetFloat ("_Metallic", 0.55f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (mat.name.IndexOf ("color3") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 0.85f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (mat.name.IndexOf ("color4") >= 0) {
				mat.SetFloat ("_Metallic", 0.8f);
				mat.SetFloat ("_Glossiness", 0.43f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if (mat.name.IndexOf ("color5") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				// 1.8 with _brighter and 1.2 otherwise, the same factors the if/else in the other
				// two coroutines uses.
				float glow = _brighter ? 1.8f : 1.2f;
				mat.SetColor ("_EmissionColor", new Color (_colorCodeR [4] * glow, _colorCodeG [4] * glow, _colorCodeB [4] * glow));
			}
			else if (mat.name.IndexOf ("JKR") >= 0) {
				mat.color = new Color (1f, 0.2f, 0.2f);
				mat.SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			}
			else if (mat.name.IndexOf ("TRSP") >= 0) {
				mat.SetFloat ("_Mode", 3f);
				mat.SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt ("_ZWrite", 0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.DisableKeyword ("_ALPHABLEND_ON");
				mat.EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat ("_Metallic", 0.6f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
			}
			else if (mat.name.IndexOf ("LCD") >= 0) {
				mat.SetFloat ("_Metallic", 0f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 0f);
			}
			else if (mat.name.IndexOf ("CLTH") >= 0) {
				mat.SetFloat ("_Metallic", 0.5f);
				mat.SetFloat ("_Glossiness", 0f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.SetColor ("_Color", new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));
			}
			else if (mat.name.IndexOf ("METAL") >= 0) {
				mat.SetFloat ("_Glossiness", 0.8f);
				mat.SetColor ("_Color", new Color (0f, 0f, 0f, 1f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.SetColor ("_SpecColor", new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0], 1f));
			}
			
			yield return null;
		}
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		}
		else {
			_renderer2.materials = _defaultMaterials;
		}
		// The nested checks of the other two coroutines merged into one condition; && evaluates
		// left to right and stops at the first false test.
		if (commonVariables._currentPlace == (int)places.mainGround
			&& _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine ("lightEmittion");
		}
		
		// Same one-second delay before clearing the flags as in manageColor, skipped in
		// always-repaint mode.
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
	
	/// <summary>
	/// Third variant: color1 gets Metallic 0.55 and Glossiness 1, the same as color2, and color4
	/// gets 0.8 and 0.43; the other branches match manageColor.
	/// </summary>
	IEnumerator manageColorCar () {
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		// Same 45-character layout as the other two coroutines; a change to the code format has to
		// be made in all three copies.
		for (int i = 0; i <= 4; i++) {
			_colorCodeR[i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB[i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f;
		}
		
		for (int i2 = 0; i2 < _defaultMaterials.Length; i2++) {
			// Here color1 and color2 share identical surface values and differ only in which slot
			// colors them.
			if (_defaultMaterials[i2].name.IndexOf ("color1") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color2") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color3") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color4") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.43f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("color5") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials[i2].color = new Color (_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if (_brighter) {
					_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}
			}
			else if (_defaultMaterials[i2].name.IndexOf ("JKR") >= 0) {
				_defaultMaterials[i2].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials[i2].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			}
			else if (_defaultMaterials[i2].name.IndexOf ("TRSP") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Mode", 3f);
				_defaultMaterials[i2].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[i2].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i2].SetInt ("_ZWrite", 0);
				_defaultMaterials[i2].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials[i2].DisableKeyword ("_ALPHABLEND_ON");
				_defaultMaterials[i2].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i2].renderQueue = 3000;
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.6f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("LCD") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 1f);
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
			}
			else if (_defaultMaterials[i2].name.IndexOf ("CLTH") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Metallic", 0.5f);
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0f);
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials[i2].SetColor ("_Color", new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));
			}
			else if (_defaultMaterials[i2].name.IndexOf ("METAL") >= 0) {
				_defaultMaterials[i2].SetFloat ("_Glossiness", 0.8f);
				_defaultMaterials[i2].SetColor ("_Color", new Color (0f, 0f, 0f, 1f));
				_defaultMaterials[i2].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials[i2].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials[i2].SetColor ("_SpecColor", new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0], 1f));
			}
			
			// Spreads the edits over frames exactly as in the other coroutines, one material per
			// frame.
			yield return null;
		}
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		}
		else {
			_renderer2.materials = _defaultMaterials;
		}
		// The same four conditions as manageColor gate lightEmittion here.
		if (commonVariables._currentPlace == (int)places.mainGround) {
			if (_status._myNumber == 0 && !config._debugRaceMode) {
				if (commonVariables._cv_raceStatus < 2) {
					StartCoroutine ("lightEmittion");
				}
			}
		}
		
		// Both flags are cleared after one second unless always-repaint mode is on, in which case
		// they stay set.
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
