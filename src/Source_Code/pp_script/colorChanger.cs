/*
 * Three coroutines repaint a model's materials from a colour code held in
 * `_buildingData._colorCode`. Each one first decodes the code into the shared `_colorCodeR/G/B`
 * arrays. It then walks `_defaultMaterials` one frame per entry, tuning each material by a tag
 * found in its name, and hands the array back to whichever renderer `_skining` selects. All three
 * share their exit path: they may start `lightEmittion`, and after a one-second delay they clear
 * `_status._colorRefreshSw` and `_refreshColorOnce` unless `commonVariables._alwaysRepaintMode` is
 * set.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	/// <summary>
	/// Repaints on the material's current shader. It differs from the cloth variants only in the
	/// color5 emission, the TRSP source blend and the CLTH handling.
	/// </summary>
	IEnumerator repaintColor () {
		// An unchanged code clears both flags and stops before any parsing or frame yields.
		// `_colorcodeLog` is only read here, never written, so this test depends on other code
		// keeping it current.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// The code is five 9-character slots, each holding three 3-digit channels divided by 100.
		// For example, a slot "100050000" gives R=1.00, G=0.50, B=0.00, and slot a starts at index
		// a*9. The code needs at least 45 characters or Substring throws, and a non-numeric field
		// makes float.Parse throw. "150" gives 1.5, so channels can exceed 1.
		for (int a=0; a<5; a++) {
			_colorCodeR[a] = float.Parse(_buildingData._colorCode.Substring(a*9+0,3)) / 100;
			_colorCodeG[a] = float.Parse(_buildingData._colorCode.Substring(a*9+3,3)) / 100;
			_colorCodeB[a] = float.Parse(_buildingData._colorCode.Substring(a*9+6,3)) / 100;
		}

		for (int i=0; i<_defaultMaterials.Length; i++) {
			// The branches test tags in order, and the first match wins. A name holding both
			// "color2" and "TRSP" gets only the color2 settings. Names matching no tag are left
			// untouched.
			if (_defaultMaterials[i].name.IndexOf("color1") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[i].color = new Color (_colorCodeR[0] , _colorCodeG[0] , _colorCodeB[0]);
			} else if (_defaultMaterials[i].name.IndexOf("color2") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[i].color = new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1]);
			} else if (_defaultMaterials[i].name.IndexOf("color3") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.70f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[i].color = new Color (_colorCodeR[2] , _colorCodeG[2] , _colorCodeB[2]);
			} else if (_defaultMaterials[i].name.IndexOf("color4") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[i].color = new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3]);
			} else if (_defaultMaterials[i].name.IndexOf("color5") >= 0) {

				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);

				_defaultMaterials[i].color = new Color (_colorCodeR[4] , _colorCodeG[4] , _colorCodeB[4]);

				// Emission is slot 5 times 1.8 when `_brighter` is set, so 0.80 becomes 1.44 and
				// goes past 1. Otherwise this variant uses the slot colour unscaled.
				if (_brighter) {
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4] *1.80f ,_colorCodeG[4]*1.80f ,_colorCodeB[4]*1.80f));
				} else {
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4] ,_colorCodeG[4] ,_colorCodeB[4]));
				}

			} else if (_defaultMaterials[i].name.IndexOf("JKR") >= 0) {
				// JKR ignores the colour code and always gets a fixed red with a stronger red
				// emission.
				_defaultMaterials[i].color = new Color (1.0f , 0.2f , 0.2f);
				_defaultMaterials[i].SetColor("_EmissionColor",new Color(1.3f ,0.3f ,0.3f));
			} else if (_defaultMaterials[i].name.IndexOf("TRSP") >= 0) {
				// These settings switch a Standard-shader material to Transparent mode (`_Mode`
				// 3). That means premultiplied alpha, no depth writes and the transparent render
				// queue 3000. Here the source blend is One, so alpha comes from the premultiply
				// keyword. Slot 2 supplies the tint at alpha 0.7.
				_defaultMaterials[i].SetFloat("_Mode", 3f );
				_defaultMaterials[i].SetInt("_SrcBlend",(int)BlendMode.One );
				_defaultMaterials[i].SetInt("_DstBlend",(int)BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i].SetInt("_ZWrite",0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i].renderQueue = 3000;
				_defaultMaterials[i].SetFloat("_Metallic",0.6f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetColor("_Color",new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1] , 0.7f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1.0f);
				
			} else if (_defaultMaterials[i].name.IndexOf ("LCD") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				// LCD takes slot 3 darkened to 35%, so 0.80 becomes 0.28, with gloss but no
				// reflections.
				_defaultMaterials[i].SetColor("_Color",new Color (_colorCodeR[2]*0.35f , _colorCodeG[2]*0.35f , _colorCodeB[2]*0.35f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0.0f);
				
			} else if (_defaultMaterials[i].name.IndexOf ("CLTH") >= 0) {
				// CLTH keeps its existing shader and gets full metallic, zero gloss, slot 4's
				// colour and no highlights or reflections.
				_defaultMaterials[i].SetFloat("_Metallic",1.00f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.00f);
				_defaultMaterials[i].SetColor("_Color",new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3]));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0.0f);
			}
			// Yielding after every material spreads the work over frames, so an array of N
			// materials takes N frames before the renderer is updated.
			yield return null;
		}
		
		// The edited array is assigned back as a whole to `_renderer` when `_skining` is true and
		// to `_renderer2` otherwise. The change shows on the model only after this assignment.
		if (_skining == true) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// `lightEmittion` is started by name, and only when `_currentPlace` is 1, `_myNumber` is
		// 0, debug race mode is off and `_cv_raceStatus` is below 2.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2) {
			StartCoroutine("lightEmittion");
		}

		// In always-repaint mode the flags are left set and the coroutine ends at once. Otherwise
		// it clears them after one second.
		if (commonVariables._alwaysRepaintMode == false) {
			yield return new WaitForSeconds(1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;

		}
	}

	/// <summary>
	/// Repaints in the same way as `repaintColor`, with three differences. CLTH materials move to
	/// `ModPartManagment._shaderLibrary[3]`, TRSP blends with SrcAlpha, and the non-bright color5
	/// emission is scaled.
	/// </summary>
	IEnumerator repaintColorClothShader () {
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// Decodes the same 45-character layout into the shared arrays, so whichever repaint ran
		// last owns their values.
		for (int a=0; a<5; a++) {
			_colorCodeR[a] = float.Parse(_buildingData._colorCode.Substring(a*9+0,3)) / 100;
			_colorCodeG[a] = float.Parse(_buildingData._colorCode.Substring(a*9+3,3)) / 100;
			_colorCodeB[a] = float.Parse(_buildingData._colorCode.Substring(a*9+6,3)) / 100;
		}

		for (int i=0; i<_defaultMaterials.Length; i++) {
			Material mat = _defaultMaterials[i];
			if (mat.name.IndexOf("color1") >= 0) {
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[0] , _colorCodeG[0] , _colorCodeB[0]);
			} else if (mat.name.IndexOf("color2") >= 0) {
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1]);
			} else if (mat.name.IndexOf("color3") >= 0) {
				mat.SetFloat("_Metallic",0.70f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[2] , _colorCodeG[2] , _colorCodeB[2]);
			} else if (mat.name.IndexOf("color4") >= 0) {
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3]);
			} else if (mat.name.IndexOf("color5") >= 0) {
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",0f);
				mat.SetFloat("_GlossyReflections",0f);
				mat.color = new Color (_colorCodeR[4] , _colorCodeG[4] , _colorCodeB[4]);
				if (_brighter) {
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.80f ,_colorCodeG[4]*1.80f ,_colorCodeB[4]*1.80f));
				} else {
					// Without `_brighter`, emission is slot 5 times 1.2, so 0.50 becomes 0.60, and
					// it is 1.8 times with it.
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.20f ,_colorCodeG[4]*1.20f ,_colorCodeB[4]*1.20f));
				}
			} else if (mat.name.IndexOf("JKR") >= 0) {
				mat.color = new Color (1.0f , 0.2f , 0.2f);
				mat.SetColor("_EmissionColor",new Color(1.3f ,0.3f ,0.3f));
			} else if (mat.name.IndexOf("TRSP") >= 0) {
				mat.SetFloat("_Mode", 3f );
				// Unlike `repaintColor`, the source factor is SrcAlpha while the premultiply
				// keyword stays enabled.
				mat.SetInt("_SrcBlend",(int)BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend",(int)BlendMode.OneMinusSrcAlpha);
				mat.SetInt("_ZWrite",0);
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.DisableKeyword("_ALPHABLEND_ON");
				mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat("_Metallic",0.6f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetColor("_Color",new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1] , 0.7f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
			} else if (mat.name.IndexOf ("LCD") >= 0) {
				mat.SetFloat("_Metallic",0f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetColor("_Color",new Color (_colorCodeR[2]*0.35f , _colorCodeG[2]*0.35f , _colorCodeB[2]*0.35f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",0.0f);
			} else if (mat.name.IndexOf ("CLTH") >= 0) {
				// The shader is replaced before any property is set, so the values below are
				// written to the library shader's properties. That library array must have at
				// least four entries.
				mat.shader = ModPartManagment._shaderLibrary[3];
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.00f);
				mat.SetColor("_Color",new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3]));
			}
			// Like the first variant, this yields one frame per material.
			yield return null;
		}

		// Hands the edited array back to the skinned or plain renderer, as the other variants do.
		if (_skining == true) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2) {
			StartCoroutine("lightEmittion");
		}

		if (commonVariables._alwaysRepaintMode == false) {
			yield return new WaitForSeconds(1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Identical to `repaintColorClothShader` except that the CLTH colour is given an explicit
	/// alpha of 1.0.
	/// </summary>
	IEnumerator repaintColorClothShaderOpaque () {
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// Each 3-digit field is divided by 100, so "075" becomes 0.75.
		for (int a=0; a<5; a++) {
			_colorCodeR[a] = float.Parse(_buildingData._colorCode.Substring(a*9+0,3)) / 100;
			_colorCodeG[a] = float.Parse(_buildingData._colorCode.Substring(a*9+3,3)) / 100;
			_colorCodeB[a] = float.Parse(_buildingData._colorCode.Substring(a*9+6,3)) / 100;
		}

		for (int i=0; i<_defaultMaterials.Length; i++) {
			Material mat = _defaultMaterials[i];
			if (mat.name.IndexOf("color1") >= 0) {
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[0] , _colorCodeG[0] , _colorCodeB[0]);
			} else if (mat.name.IndexOf("color2") >= 0) {
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1]);
			} else if (mat.name.IndexOf("color3") >= 0) {
				mat.SetFloat("_Metallic",0.70f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[2] , _colorCodeG[2] , _colorCodeB[2]);
			} else if (mat.name.IndexOf("color4") >= 0) {
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.color = new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3]);
			} else if (mat.name.IndexOf("color5") >= 0) {
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetFloat("_SpecularHighlights",0f);
				mat.SetFloat("_GlossyReflections",0f);
				mat.color = new Color (_colorCodeR[4] , _colorCodeG[4] , _colorCodeB[4]);
				if (_brighter) {
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.80f ,_colorCodeG[4]*1.80f ,_colorCodeB[4]*1.80f));
				} else {
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.20f ,_colorCodeG[4]*1.20f ,_colorCodeB[4]*1.20f));
				}
			} else if (mat.name.IndexOf("JKR") >= 0) {
				mat.color = new Color (1.0f , 0.2f , 0.2f);
				mat.SetColor("_EmissionColor",new Color(1.3f ,0.3f ,0.3f));
			} else if (mat.name.IndexOf("TRSP") >= 0) {
				mat.SetFloat("_Mode", 3f );
				mat.SetInt("_SrcBlend",(int)BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend",(int)BlendMode.OneMinusSrcAlpha);
				mat.SetInt("_ZWrite",0);
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.DisableKeyword("_ALPHABLEND_ON");
				mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat("_Metallic",0.6f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetColor("_Color",new Color (_colorCodeR[1] , _colorCodeG[1] , _colorCodeB[1] , 0.7f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
			} else if (mat.name.IndexOf ("LCD") >= 0) {
				mat.SetFloat("_Metallic",0f);
				mat.SetFloat("_Glossiness",1f);
				mat.SetColor("_Color",new Color (_colorCodeR[2]*0.35f , _colorCodeG[2]*0.35f , _colorCodeB[2]*0.35f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",0.0f);
			} else if (mat.name.IndexOf ("CLTH") >= 0) {
				mat.shader = ModPartManagment._shaderLibrary[3];
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.00f);
				// Unity's three-argument Color constructor already sets alpha to 1, so the
				// explicit 1.0 gives the same value.
				mat.SetColor("_Color",new Color (_colorCodeR[3] , _colorCodeG[3] , _colorCodeB[3] , 1.0f));
			}
			yield return null;
		}

		if (_skining == true) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2) {
			StartCoroutine("lightEmittion");
		}

		// The flags are cleared one second after the renderer update, except in always-repaint
		// mode.
		if (commonVariables._alwaysRepaintMode == false) {
			yield return new WaitForSeconds(1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
