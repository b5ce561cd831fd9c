/*
 * Turns a numeric color-code string into nine RGB slots and applies them to the object's
 * materials. Each of the three coroutines compares the code with _colorcodeLog, pads a short code
 * to 81 digits, and parses each 9-digit group into three channels (digits divided by 100). It then
 * calls applyMaterialSettings on every default material, one per frame, and assigns the array to
 * one of two renderers. The three coroutines differ only in what they pad slots 5–8 with.
 * _status._colorRefreshSw and _refreshColorOnce are cleared at once if the code is unchanged,
 * otherwise one second after the materials are assigned.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour
{
	/// <summary>
	/// Default variant: the slots 5–8 that a 45-digit code lacks are padded with zeros.
	/// </summary>
	private IEnumerator applyColorCode()
	{
		// An unchanged code skips all parsing and material work and only clears the two refresh
		// flags.
		if (_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
		}
		else
		{
			for (int j = 0; j < 9; j++)
			{
				// The padding is written back into _buildingData._colorCode and can only take
				// effect on the first pass, since the length is 81 afterwards. A 45-digit code
				// holds slots 0–4 and gains 36 digits; a 72-digit code holds slots 0–7 and gains
				// 9. Any other length under 81 makes Substring throw for the later slots.
				if (_buildingData._colorCode.Length == 45)
				{
					_buildingData._colorCode += "000000000000000000000000000000000000";
				}
				if (_buildingData._colorCode.Length == 72)
				{
					_buildingData._colorCode += "000000000";
				}
				// Each slot is 9 digits, three per channel, divided by 100. For example,
				// "100050000" in slot j gives R 1.00, G 0.50, B 0.00. Non-digit text makes
				// float.Parse throw.
				_colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9, 3)) / 100f;
				_colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100f;
				_colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100f;
			}
			// One material is configured per frame, so a full refresh spans
			// _defaultMaterials.Length frames before the array is handed to a renderer.
			for (int i = 0; i < _defaultMaterials.Length; i++)
			{
				applyMaterialSettings(_defaultMaterials[i]);
				yield return null;
			}
			// The edited array is assigned back as a whole; _skining picks which of the two
			// renderers receives it.
			if (_skining)
			{
				_renderer.materials = _defaultMaterials;
			}
			else
			{
				_renderer2.materials = _defaultMaterials;
			}
			// lightEmittion is started by name, so a coroutine method with exactly that name must
			// exist on this component.
			if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
			{
				StartCoroutine("lightEmittion");
			}
			// In always-repaint mode the coroutine ends here, leaving _colorRefreshSw and
			// _refreshColorOnce set.
			if (commonVariables._alwaysRepaintMode)
			{
				yield break;
			}
			// Both flags stay set for one more second after the materials are applied.
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Bright variant: padding sets slots 6 and 7 to 2.56 per channel (the METAL base and specular
	/// colors) and slots 5 and 8 to zero; otherwise identical to applyColorCode.
	/// </summary>
	private IEnumerator applyColorCodeBright()
	{
		if (_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
		}
		else
		{
			for (int j = 0; j < 9; j++)
			{
				if (_buildingData._colorCode.Length == 45)
				{
					_buildingData._colorCode += "000000000256256256256256256000000000";
				}
				if (_buildingData._colorCode.Length == 72)
				{
					_buildingData._colorCode += "000000000";
				}
				_colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9, 3)) / 100f;
				_colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100f;
				_colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100f;
			}
			for (int i = 0; i < _defaultMaterials.Length; i++)
			{
				applyMaterialSettings(_defaultMaterials[i]);
				yield return null;
			}
			if (_skining)
			{
				_renderer.materials = _defaultMaterials;
			}
			else
			{
				_renderer2.materials = _defaultMaterials;
			}
			if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
			{
				StartCoroutine("lightEmittion");
			}
			if (commonVariables._alwaysRepaintMode)
			{
				yield break;
			}
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Plain variant: padding sets slots 6 and 7 to 1.00 per channel and slots 5 and 8 to zero;
	/// otherwise identical to applyColorCode.
	/// </summary>
	private IEnumerator applyColorCodePlain()
	{
		if (_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
		}
		else
		{
			for (int j = 0; j < 9; j++)
			{
				if (_buildingData._colorCode.Length == 45)
				{
					_buildingData._colorCode += "000000000100100100100100100000000000";
				}
				if (_buildingData._colorCode.Length == 72)
				{
					_buildingData._colorCode += "000000000";
				}
				_colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9, 3)) / 100f;
				_colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100f;
				_colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100f;
			}
			for (int i = 0; i < _defaultMaterials.Length; i++)
			{
				applyMaterialSettings(_defaultMaterials[i]);
				yield return null;
			}
			if (_skining)
			{
				_renderer.materials = _defaultMaterials;
			}
			else
			{
				_renderer2.materials = _defaultMaterials;
			}
			if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
			{
				StartCoroutine("lightEmittion");
			}
			if (commonVariables._alwaysRepaintMode)
			{
				yield break;
			}
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Chooses settings by substring of the material name, testing in the order written, so only
	/// the first match applies. A name matching none is left untouched. color1–color5 use slots
	/// 0–4, LCD uses slot 5, METAL uses slots 6 and 7, and TRSP uses slot 8.
	/// </summary>
	private void applyMaterialSettings(Material material)
	{
		if (material.name.IndexOf("color1") >= 0)
		{
			material.SetFloat("_Metallic", 0.55f);
			material.SetFloat("_Glossiness", 1f);
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
			material.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
		}
		else if (material.name.IndexOf("color2") >= 0)
		{
			material.SetFloat("_Metallic", 0.55f);
			material.SetFloat("_Glossiness", 1f);
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
			material.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
		}
		else if (material.name.IndexOf("color3") >= 0)
		{
			material.SetFloat("_Metallic", 0.7f);
			material.SetFloat("_Glossiness", 0.85f);
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
			material.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
		}
		else if (material.name.IndexOf("color4") >= 0)
		{
			material.SetFloat("_Metallic", 0.8f);
			material.SetFloat("_Glossiness", 0.43f);
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
			material.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
		}
		else if (material.name.IndexOf("color5") >= 0)
		{
			material.SetFloat("_Metallic", 0.7f);
			material.SetFloat("_Glossiness", 1f);
			material.SetFloat("_SpecularHighlights", 0f);
			material.SetFloat("_GlossyReflections", 0f);
			material.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
			// Emission is the slot-4 color scaled by 1.8 when _brighter, else by 1.2. A red
			// channel of 0.50 gives 0.90 or 0.60.
			if (_brighter)
			{
				material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
			}
			else
			{
				material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
			}
		}
		else if (material.name.IndexOf("JKR") >= 0)
		{
			// JKR materials get a fixed red tint and emission and ignore the color code.
			material.color = new Color(1f, 0.2f, 0.2f);
			material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
		}
		else if (material.name.IndexOf("TRSP") >= 0)
		{
			// These steps switch the material to alpha-blended transparency: source-alpha
			// blending, no depth writes, premultiplied alpha and render queue 3000.
			material.SetFloat("_Mode", 3f);
			material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			material.SetInt("_ZWrite", 0);
			material.DisableKeyword("_ALPHATEST_ON");
			material.DisableKeyword("_ALPHABLEND_ON");
			material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
			material.renderQueue = 3000;
			material.SetFloat("_Metallic", 0.6f);
			material.SetFloat("_Glossiness", 1f);
			// The alpha of 0.7 is fixed; only the RGB comes from slot 8.
			material.SetColor("_Color", new Color(_colorCodeR[8], _colorCodeG[8], _colorCodeB[8], 0.7f));
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
		}
		else if (material.name.IndexOf("LCD") >= 0)
		{
			material.SetFloat("_Metallic", 0f);
			material.SetFloat("_Glossiness", 1f);
			material.SetColor("_Color", new Color(_colorCodeR[5], _colorCodeG[5], _colorCodeB[5]));
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 0f);
		}
		else if (material.name.IndexOf("METAL") >= 0)
		{
			// METAL leaves _Metallic as it was, takes its base color from slot 6 and sets
			// _SpecColor from slot 7.
			material.SetFloat("_Glossiness", 0.8f);
			material.SetColor("_Color", new Color(_colorCodeR[6], _colorCodeG[6], _colorCodeB[6], 1f));
			material.SetFloat("_SpecularHighlights", 1f);
			material.SetFloat("_GlossyReflections", 1f);
			material.SetColor("_SpecColor", new Color(_colorCodeR[7], _colorCodeG[7], _colorCodeB[7], 1f));
		}
	}
}
