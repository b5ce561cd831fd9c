/*
 * Recolors a model's material set from a packed color code and then assigns the array back to
 * whichever renderer is in use. The three small wrappers differ only in the blend factors, which
 * only the transparent material uses, and all delegate to repaintColors. That coroutine reads
 * _buildingData._colorCode, compares it with _colorcodeLog, and finishes by clearing
 * _refreshColorOnce and _status._colorRefreshSw, either at once when nothing changed or after a
 * one-second wait.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	IEnumerator repaintDstColorBlend () {
		return repaintColors (UnityEngine.Rendering.BlendMode.OneMinusDstColor, UnityEngine.Rendering.BlendMode.DstColor);
	}

	IEnumerator repaintSrcColorBlend () {
		return repaintColors (UnityEngine.Rendering.BlendMode.One, UnityEngine.Rendering.BlendMode.SrcColor);
	}

	IEnumerator repaintSrcAlphaBlend () {
		return repaintColors (UnityEngine.Rendering.BlendMode.SrcAlpha, UnityEngine.Rendering.BlendMode.SrcColor);
	}

	// 色 (透明部分のブレンドを指定)
	IEnumerator repaintColors (UnityEngine.Rendering.BlendMode srcBlend, UnityEngine.Rendering.BlendMode dstBlend) {
		// An unchanged code exits without touching materials, but both refresh flags are still
		// cleared.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// Each of the five slots takes nine characters, three 3-digit channels divided by 100, so
		// "100050000" gives (1.0, 0.5, 0.0); the code therefore needs at least 45 characters or
		// Substring throws.
		for (int i = 0; i < 5; i++) {
			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100.0f;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100.0f;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100.0f;
		}

		for (int num = 0; num < _defaultMaterials.Length; num++) {
			Material mat = _defaultMaterials [num];
			// Materials are matched by name substring, the first matching branch wins, and a
			// material matching none is left unchanged.
			if (mat.name.IndexOf ("color1") >= 0) {
				mat.SetFloat ("_Metallic", 0.55F);
				mat.SetFloat ("_Glossiness", 0.98F);
				mat.SetFloat ("_SpecularHighlights", 1.0F);
				mat.SetFloat ("_GlossyReflections", 1.0F);
				mat.color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (mat.name.IndexOf ("color2") >= 0) {
				mat.SetFloat ("_Metallic", 0.55F);
				mat.SetFloat ("_Glossiness", 1.0F);
				mat.SetFloat ("_SpecularHighlights", 1.0F);
				mat.SetFloat ("_GlossyReflections", 1.0F);
				mat.color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (mat.name.IndexOf ("color3") >= 0) {
				mat.SetFloat ("_Metallic", 0.7F);
				mat.SetFloat ("_Glossiness", 0.85F);
				mat.SetFloat ("_SpecularHighlights", 1.0F);
				mat.SetFloat ("_GlossyReflections", 1.0F);
				mat.color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (mat.name.IndexOf ("color4") >= 0) {
				mat.SetFloat ("_Metallic", 0.8F);
				mat.SetFloat ("_Glossiness", 0.438F);
				mat.SetFloat ("_SpecularHighlights", 1.0F);
				mat.SetFloat ("_GlossyReflections", 1.0F);
				mat.color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (mat.name.IndexOf ("color5") >= 0) {
				mat.SetFloat ("_Metallic", 0.7F);
				mat.SetFloat ("_Glossiness", 1.0F);
				mat.SetFloat ("_SpecularHighlights", 0.0F);
				mat.SetFloat ("_GlossyReflections", 0.0F);
				mat.color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);

				// Slot five also glows: a 0.5 channel becomes 0.9 emission when _brighter is set,
				// otherwise 0.6.
				float emission = _brighter ? 1.8f : 1.2f;
				mat.SetColor ("_EmissionColor", new Color (_colorCodeR [4] * emission, _colorCodeG [4] * emission, _colorCodeB [4] * emission));
			} else if (mat.name.IndexOf ("JKR") >= 0) {
				mat.color = new Color (1.0F, 0.2F, 0.2F);
				mat.SetColor ("_EmissionColor", new Color (1.3F, 0.3F, 0.3F));
			} else if (mat.name.IndexOf ("TRSP") >= 0) {
				//透明度の変更
				mat.SetFloat ("_Mode", 3);
				// With ZWrite off and render queue 3000, these materials draw after opaque
				// geometry with premultiplied alpha.
				mat.SetInt ("_SrcBlend", (int)srcBlend);
				mat.SetInt ("_DstBlend", (int)dstBlend);
				mat.SetInt ("_ZWrite", 0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.DisableKeyword ("_ALPHABLEND_ON");
				mat.EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;

				mat.SetFloat ("_Metallic", 0.55F);
				mat.SetFloat ("_Glossiness", 1.0F);
				// Tints with slot two's color at alpha 0.2.
				mat.SetColor ("_Color", new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1], 0.2f));
				mat.SetFloat ("_SpecularHighlights", 1.0F);
				mat.SetFloat ("_GlossyReflections", 1.0F);
			}
			// Yields once per material, spreading the work over frames.
			yield return null;
		}

		// Assigning the array back to the renderer applies the edited materials.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		//レース画面で、自分に適用した場合のみ
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2) {
			// Starts lightEmittion only when all four race-screen conditions above hold.
			StartCoroutine ("lightEmittion");
		}

		// In always-repaint mode both flags stay set after the repaint.
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1.0F);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
