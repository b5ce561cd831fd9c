/*
 * Coroutines that make a renderer's materials semitransparent and recolor them from a packed
 * color-code string. prepareMaterials loads the renderer's material array into _defaultMaterials,
 * and refreshColorCore edits that same array. Both handle one material per frame, then write the
 * whole array back to the renderer. The four refreshColor wrappers differ only in the fixed red
 * emission they pass for "JKR" materials.
 */
using System.Collections;
using UnityEngine;

public partial class colorChanger : MonoBehaviour
{

	public IEnumerator applyTransparency()
	{
		// With keepModded false, every material is switched to blended mode, whatever partsData
		// says.
		return prepareMaterials(false);
	}

	private IEnumerator prepareMaterials(bool keepModded)
	{
		bool isModded = false;
		if (_skining)
		{
			_renderer = GetComponent<SkinnedMeshRenderer>();
			// Unity's renderer.materials hands back per-renderer instances, so edits only show
			// once the array is assigned back at the end.
			_defaultMaterials = _renderer.materials;
		}
		else
		{
			_renderer2 = GetComponent<MeshRenderer>();
			_defaultMaterials = _renderer2.materials;
		}
		for (int i = 0; i < _defaultMaterials.Length; i++)
		{
			Color white = _defaultMaterials[i].color;
			_defaultMaterials[i].color = new Color(white.r, white.g, white.b, 0.8f);
			if (keepModded && GetComponent<partsData>() != null)
			{
				isModded = GetComponent<partsData>()._isModded;
			}
			if (!isModded)
			{
				// This _Mode value, blend factors, ZWrite off and keyword set put the Standard
				// shader in Fade mode, so the 0.8 alpha shows.
				_defaultMaterials[i].SetFloat("_Mode", 2f);
				_defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i].SetInt("_ZWrite", 0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
			}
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
	}

	public IEnumerator refreshColor2()
	{
		return refreshColorCore(new Color(1f, 0f, 0f), new Color(1.8f, 0f, 0f));
	}

	public IEnumerator refreshColor3()
	{
		return refreshColorCore(new Color(1f, 0f, 0f), new Color(2.5f, 0f, 0f));
	}

	public IEnumerator refreshColor4()
	{
		return refreshColorCore(new Color(1f, 0f, 0f), new Color(2f, 0f, 0f));
	}

	public IEnumerator refreshColor5()
	{
		return refreshColorCore(new Color(1f, 0f, 0f), new Color(1.8f, 0f, 0f));
	}

	private IEnumerator refreshColorCore(Color jkrColor, Color jkrEmission)
	{
		// Exits early when this code is already applied, clearing the refresh flags so the caller
		// stops waiting.
		if (_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for (int i = 0; i < 5; i++)
		{
			// The code holds five 9-digit groups of 3 digits per channel, divided by 100. For
			// example, "100050000" gives R 1.0, G 0.5, B 0.0, so the string needs at least 45
			// characters.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i * 9, 3)) / 100f;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
		}
		for (int j = 0; j < _defaultMaterials.Length; j++)
		{
			// Names are tested in order and the first match wins.
			if (_defaultMaterials[j].name.IndexOf("color1") >= 0)
			{
				_defaultMaterials[j].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[j].name.IndexOf("color2") >= 0)
			{
				_defaultMaterials[j].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[j].name.IndexOf("color3") >= 0)
			{
				_defaultMaterials[j].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[j].name.IndexOf("color4") >= 0)
			{
				_defaultMaterials[j].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if (_defaultMaterials[j].name.IndexOf("color5") >= 0)
			{
				_defaultMaterials[j].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if (_brighter)
				{
					// Emission is the slot-5 color scaled by 1.8 or 1.2.
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
				}
				else
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
				}
			}
			else if (_defaultMaterials[j].name.IndexOf("JKR") >= 0)
			{
				_defaultMaterials[j].color = jkrColor;
				_defaultMaterials[j].SetColor("_EmissionColor", jkrEmission);
			}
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
		// In always-repaint mode both flags stay set. Otherwise they clear after one second.
		if (!commonVariables._alwaysRepaintMode)
		{
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
