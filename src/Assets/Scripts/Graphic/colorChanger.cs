/*
 * Repaints a model's materials from a packed colour string held in _buildingData._colorCode. Each
 * of the four coroutines does nothing when that string equals _colorcodeLog. Otherwise it decodes
 * five RGB slots and walks _defaultMaterials one material per frame, styling each by a tag in its
 * name. It then hands the whole array to _renderer or _renderer2, chosen by _skining. It may start
 * lightEmittion and, unless always-repaint mode is on, clears _status._colorRefreshSw and
 * _refreshColorOnce after one second. The four bodies differ only in the blend settings given to
 * materials tagged TRSP.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour 
{
	/// <summary>
	/// Run with StartCoroutine, since the material loop yields once per frame. For materials tagged
	/// TRSP it uses SrcAlpha as the source blend and OneMinusDstColor as the destination blend,
	/// passing both through the BlendMode enum.
	/// </summary>
	public IEnumerator serviceColor()
	{

		// When the code string has not changed, both flags are cleared at once with no one-second
		// wait, and no material or renderer is touched.
		if(_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// The string must hold at least 45 characters: five slots of nine digits, three per
		// channel. A shorter string makes Substring throw, and a non-numeric group makes
		// float.Parse throw, both before any material changes.
		for(int i=0; i<5; i++)
		{
			// Each three-digit group is divided by 100. For example, a slot "100050000" gives R
			// 1.0, G 0.5, B 0.0. Nothing clamps the result, so "999" becomes 9.99.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9   ,3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3 ,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6 ,3)) / 100;
		}

		// The name tests run in order color1 to color5, then JKR, then TRSP, and only the first
		// match applies. IndexOf is a substring test, so a name containing both "color2" and
		// "TRSP" gets only the color2 styling. A name with no tag is left unchanged.
		for(int j=0; j<_defaultMaterials.Length; j++)
		{
			if(_defaultMaterials[j].name.IndexOf("color1") >= 0)
			{
				// color1 to color4 set only metallic, gloss, highlights and reflections, plus the
				// base colour from slot 0 to 3 respectively.
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}

			else if(_defaultMaterials[j].name.IndexOf("color2") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}

			else if(_defaultMaterials[j].name.IndexOf("color3") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}

			else if(_defaultMaterials[j].name.IndexOf("color4") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.8f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}

			else if(_defaultMaterials[j].name.IndexOf("color5") >= 0)
			{
				// color5 is the only colour slot that switches specular highlights and glossy
				// reflections off. It also sets an emission colour derived from slot 4.
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// _brighter picks the emission multiplier. For example, a slot-4 red of 0.5 gives
				// an emission red of 0.9 when _brighter is set and 0.6 when it is not.
				if(_brighter)
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
				}
				else
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
				}
			}

			else if(_defaultMaterials[j].name.IndexOf("JKR") >= 0)
			{
				// JKR materials ignore the colour code entirely. Their fixed emission has channels
				// above 1.0, which Color accepts unclamped.
				_defaultMaterials[j].color = new Color(1.0f,0.2f,0.2f);
				_defaultMaterials[j].SetColor("_EmissionColor", new Color(1.3f,0.3f,0.3f));
			}

			else if(_defaultMaterials[j].name.IndexOf("TRSP") >= 0)
			{
				// A TRSP material is switched to a transparent setup: blend factors, no depth
				// writes, premultiplied-alpha keyword, queue 3000. Without every one of these
				// steps it would not draw as see-through.
				_defaultMaterials[j].SetFloat("_Mode",3);
				_defaultMaterials[j].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[j].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
				// With depth writes off, the transparent surface does not hide geometry drawn
				// after it.
				_defaultMaterials[j].SetInt("_ZWrite",0);
				_defaultMaterials[j].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[j].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[j].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				// 3000 is Unity's Transparent render queue, so these materials draw after opaque
				// ones.
				_defaultMaterials[j].renderQueue = 3000;
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				// The tint reuses slot 1, the color2 colour, with alpha fixed at 0.2.
				_defaultMaterials[j].SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.2f));
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
			}

			// Yielding here spreads the work over frames, one material per frame, so the renderer
			// still shows its old array until the loop ends.
			yield return null;
		}

		// 色設定
		if(_skining)
		{
			// The array is assigned only after every material is styled, so the renderer receives
			// all changes together.
			_renderer.materials = _defaultMaterials;
		}
		else
		{
			_renderer2.materials = _defaultMaterials;
		}

		// ライトを発光するコルーチン
		if(commonVariables._currentPlace == (int)places.mainGround  &&  _status._myNumber == 0  &&  config._debugRaceMode == false  &&  commonVariables._cv_raceStatus < 2)
		{
			// The coroutine is started by name. It starts only on the main ground, for _myNumber
			// 0, outside debug race mode, and while _cv_raceStatus is below 2.
			StartCoroutine("lightEmittion");
		}

		// In always-repaint mode the two flags are not cleared here, and the coroutine ends right
		// after the renderer update.
		if(commonVariables._alwaysRepaintMode == false)
		{
			// The flags stay set for one second after the repaint before being released.
			yield return new WaitForSeconds(1.0f);

			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// This is the same flow as serviceColor. The only difference is that TRSP blend factors are
	/// written with SetFloat using raw numbers instead of SetInt with BlendMode values.
	/// </summary>
	public IEnumerator serviceColor_carSelect()
	{

		// An unchanged code string clears both flags immediately and skips the rest.
		if(_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		for(int i=0; i<5; i++)
		{
			// Each slot's three groups are read at offsets i*9, i*9+3 and i*9+6. For example, slot
			// 2 reads characters 18, 21 and 24.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9   ,3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3 ,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6 ,3)) / 100;
		}

		for(int j=0; j<_defaultMaterials.Length; j++)
		{
			// The order of these tests decides which style a name carrying several tags receives.
			if(_defaultMaterials[j].name.IndexOf("color1") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color2") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color3") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color4") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.8f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color5") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Emission for color5 scales slot 4 by 1.8 or 1.2 depending on _brighter.
				if(_brighter)
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
				}
				else
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
				}
			}
			
			else if(_defaultMaterials[j].name.IndexOf("JKR") >= 0)
			{
				_defaultMaterials[j].color = new Color(1.0f,0.2f,0.2f);
				_defaultMaterials[j].SetColor("_EmissionColor", new Color(1.3f,0.3f,0.3f));
			}
			
			else if(_defaultMaterials[j].name.IndexOf("TRSP") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Mode",3);
				// These two blend values are set as plain floats rather than taken from the
				// BlendMode enum.
				_defaultMaterials[j].SetFloat("_SrcBlend",5.0f);
				_defaultMaterials[j].SetFloat("_DstBlend",3.5f);
				_defaultMaterials[j].SetInt("_ZWrite",0);
				_defaultMaterials[j].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[j].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[j].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[j].renderQueue = 3000;
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.2f));
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
			}

			// One material is handled per frame before the next yield resumes.
			yield return null;
		}
		
		// 色設定
		if(_skining)
		{
			// The renderer picked by _skining receives the finished array.
			_renderer.materials = _defaultMaterials;
		}
		else
		{
			_renderer2.materials = _defaultMaterials;
		}
		
		// ライトを発光するコルーチン
		if(commonVariables._currentPlace == (int)places.mainGround  &&  _status._myNumber == 0  &&  config._debugRaceMode == false  &&  commonVariables._cv_raceStatus < 2)
		{
			// The same four-way condition gates the light coroutine here.
			StartCoroutine("lightEmittion");
		}
		
		// Flag release waits one second, except in always-repaint mode.
		if(commonVariables._alwaysRepaintMode == false)
		{
			yield return new WaitForSeconds(1.0f);

			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// This is the same flow again. TRSP materials here use OneMinusDstColor as the source blend
	/// and DstColor as the destination blend.
	/// </summary>
	public IEnumerator serviceColor_scaledPaint()
	{
		
		// An unchanged code string ends the coroutine at once with both flags cleared.
		if(_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for(int i=0; i<5; i++)
		{
			// Parsing fills the shared _colorCodeR/G/B arrays, so whichever of these coroutines
			// ran last decides their contents.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9   ,3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3 ,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6 ,3)) / 100;
		}
		
		for(int j=0; j<_defaultMaterials.Length; j++)
		{
			// Material styling per tag matches serviceColor apart from the TRSP blend pair.
			if(_defaultMaterials[j].name.IndexOf("color1") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color2") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color3") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color4") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.8f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color5") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter)
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
				}
				else
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
				}
			}
			
			else if(_defaultMaterials[j].name.IndexOf("JKR") >= 0)
			{
				_defaultMaterials[j].color = new Color(1.0f,0.2f,0.2f);
				_defaultMaterials[j].SetColor("_EmissionColor", new Color(1.3f,0.3f,0.3f));
			}
			
			else if(_defaultMaterials[j].name.IndexOf("TRSP") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Mode",3);
				// This is the blend pair specific to this coroutine. The rest of the TRSP setup
				// below matches the others.
				_defaultMaterials[j].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
				_defaultMaterials[j].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.DstColor);
				_defaultMaterials[j].SetInt("_ZWrite",0);
				_defaultMaterials[j].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[j].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[j].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[j].renderQueue = 3000;
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.2f));
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
			}

			// Per-material yield, as in the other variants.
			yield return null;
		}
		
		// 色設定
		if(_skining)
		{
			// Assignment happens once, after the loop.
			_renderer.materials = _defaultMaterials;
		}
		else
		{
			_renderer2.materials = _defaultMaterials;
		}
		
		// ライトを発光するコルーチン
		if(commonVariables._currentPlace == (int)places.mainGround  &&  _status._myNumber == 0  &&  config._debugRaceMode == false  &&  commonVariables._cv_raceStatus < 2)
		{
			// Started by name, under the same place, player-number, debug and race-status checks.
			StartCoroutine("lightEmittion");
		}
		
		if(commonVariables._alwaysRepaintMode == false)
		{
			// One-second hold before both flags are released.
			yield return new WaitForSeconds(1.0f);

			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// This is the same flow once more. TRSP materials here use DstAlpha as the source blend and
	/// OneMinusDstColor as the destination blend.
	/// </summary>
	public IEnumerator serviceColor_decal()
	{
		
		// An unchanged code string clears both flags and stops.
		if(_colorcodeLog == _buildingData._colorCode)
		{
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for(int i=0; i<5; i++)
		{
			// This is the same 45-character decode, three digits per channel divided by 100.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9   ,3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3 ,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6 ,3)) / 100;
		}
		
		for(int j=0; j<_defaultMaterials.Length; j++)
		{
			// Tag tests again run color1 to color5, JKR, then TRSP, with the first match winning.
			if(_defaultMaterials[j].name.IndexOf("color1") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color2") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color3") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color4") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.8f);
				_defaultMaterials[j].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}
			
			else if(_defaultMaterials[j].name.IndexOf("color5") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Metallic",0.7f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[j].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter)
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
				}
				else
				{
					_defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
				}
			}
			
			else if(_defaultMaterials[j].name.IndexOf("JKR") >= 0)
			{
				_defaultMaterials[j].color = new Color(1.0f,0.2f,0.2f);
				_defaultMaterials[j].SetColor("_EmissionColor", new Color(1.3f,0.3f,0.3f));
			}
			
			else if(_defaultMaterials[j].name.IndexOf("TRSP") >= 0)
			{
				_defaultMaterials[j].SetFloat("_Mode",3);
				// This is the blend pair specific to this coroutine. Depth writes, keywords, queue
				// and the 0.2-alpha tint follow as in the others.
				_defaultMaterials[j].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.DstAlpha);
				_defaultMaterials[j].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusDstColor);
				_defaultMaterials[j].SetInt("_ZWrite",0);
				_defaultMaterials[j].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[j].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[j].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[j].renderQueue = 3000;
				_defaultMaterials[j].SetFloat("_Metallic",0.55f);
				_defaultMaterials[j].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[j].SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.2f));
				_defaultMaterials[j].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[j].SetFloat("_GlossyReflections",1.0f);
			}

			// Per-material yield keeps the renderer on its old array until the loop finishes.
			yield return null;
		}
		
		// 色設定
		if(_skining)
		{
			// _skining chooses which renderer takes the styled array.
			_renderer.materials = _defaultMaterials;
		}
		else
		{
			_renderer2.materials = _defaultMaterials;
		}
		
		// ライトを発光するコルーチン
		if(commonVariables._currentPlace == (int)places.mainGround  &&  _status._myNumber == 0  &&  config._debugRaceMode == false  &&  commonVariables._cv_raceStatus < 2)
		{
			// The light coroutine starts only when all four conditions hold.
			StartCoroutine("lightEmittion");
		}
		
		if(commonVariables._alwaysRepaintMode == false)
		{
			// Without always-repaint mode, the flags are released one second after the renderer
			// update.
			yield return new WaitForSeconds(1.0f);

			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
}
