/*
 * Recolors a renderer's materials from a 45-digit color code held in _buildingData._colorCode.
 * Each of the four coroutines first skips all work when the code equals _colorcodeLog. Otherwise
 * it parses five RGB triples into the shared _colorCodeR/G/B arrays and walks _defaultMaterials
 * one material per frame, styling each by a tag found in its name. It then assigns the array to
 * _renderer or _renderer2 and may start the "lightEmittion" coroutine. Unless _alwaysRepaintMode
 * is set, it clears _status._colorRefreshSw and _refreshColorOnce one second later. The four
 * coroutines differ only in how materials tagged "TRSP" are blended and colored.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger:MonoBehaviour
{
	
	/// <summary>
	/// Must run through StartCoroutine, because every step after a yield only resumes on later
	/// frames; the caller's refresh flags stay set until this clears them.
	/// </summary>
	public 	IEnumerator colorControll2 ()
	{
		// An unchanged code clears both refresh flags at once and ends without touching any
		// material, so nothing is reparsed or reassigned.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// The code holds five groups of nine digits, each three digits for R, G and B, so it needs
		// at least 45 characters. A shorter string makes Substring throw
		// ArgumentOutOfRangeException, and non-digit text makes float.Parse throw FormatException.
		for(int colorCodeNum=0;colorCodeNum < 5;colorCodeNum++){
			// Each three-digit field is divided by 100, so channels range from 0 to 9.99. For
			// example, group "100050000" gives R=1.00, G=0.50 and B=0.00.
			_colorCodeR[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9,3))/100;
			_colorCodeG[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+3,3))/100;
			_colorCodeB[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+6,3))/100;
		}
		// The materials are edited in place inside _defaultMaterials, and the whole array is
		// handed to a renderer only after the loop ends.
		for(int mt = 0;mt < _defaultMaterials.Length;mt++){
			
			// Tags are tested in the order color1 to color5, then JKR, then TRSP, and the first
			// match wins. A name holding "color1" takes this branch even if it also contains
			// "TRSP", and a name with no tag is left unchanged.
			if(_defaultMaterials[mt].name.IndexOf("color1") >= 0){
				// Groups 1 to 4 share this pattern: fixed metallic and smoothness values with both
				// highlight toggles on, then the base color from the matching parsed group.
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color2") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
				
			}else if(_defaultMaterials[mt].name.IndexOf("color3") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color4") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.8f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color5") >= 0){
				
				// The fifth group switches off specular highlights and glossy reflections, and it
				// is the only group that also writes an emission color.
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials[mt].color = new Color (_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Emission is the group-5 color scaled by 1.8 when _brighter is set, else by 1.2.
				// For example, R=0.50 becomes 0.90 or 0.60.
				if(_brighter){
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}
				else{
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
				
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("JKR")>=0){
				
				// JKR materials ignore the color code and always get a fixed red base with a
				// stronger red emission.
				_defaultMaterials[mt].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[mt].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
				
			}else if(_defaultMaterials[mt].name.IndexOf("TRSP") >= 0){
				// _Mode 2 together with the SrcAlpha/OneMinusSrcAlpha blend and the keyword
				// changes matches the Standard shader's Fade setup, so alpha sets see-through
				// strength.
				_defaultMaterials[mt].SetFloat("_Mode", 2);
				_defaultMaterials[mt].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[mt].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				// With depth writes off, the transparent surface doesn't hide geometry that draws
				// after it.
				_defaultMaterials[mt].SetInt("_ZWrite", 0);
				_defaultMaterials[mt].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[mt].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[mt].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[mt].SetFloat("_SmoothnessTextureChannel",1.0f);
				
				// The TRSP tint reuses the second color group, and alpha 200/255 (about 0.78)
				// keeps it mostly opaque.
				_defaultMaterials[mt].SetColor("_Color", new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],200/255f));
				_defaultMaterials[mt].SetColor ("_SpecColor",new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],200/255f));
				
				_defaultMaterials[mt].SetFloat("_SpecularHighlights", 1f);
				_defaultMaterials[mt].SetFloat("_GlossyReflections", 1f);
			}
			
			// Yielding after each material spreads the work over frames, so n materials need n
			// frames before the renderer is updated.
			yield return null;
		}
		
		// _skining selects which of the two renderers receives the finished array; the other
		// renderer is not changed.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}
		else{
			_renderer2.materials = _defaultMaterials;
		}
		
		
		
		// lightEmittion is started by name, and only when every one of the four conditions holds;
		// a race status of 2 or higher blocks it.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
		{
			
			StartCoroutine("lightEmittion");
			
		}
		
		
		// In always-repaint mode the refresh flags are left set after a recolor, so the caller's
		// switch stays on.
		if(!commonVariables._alwaysRepaintMode) {
			//永遠に待つ用に作ったのをいじっただけ
			yield return new WaitForSeconds (1f);
			// The flags are cleared only after the one-second wait, so a new refresh request can't
			// start another pass during that time.
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}	
		
	}
	
	
	/// <summary>
	/// Same flow as colorControll2 except the TRSP branch, which blends with
	/// DstAlpha/OneMinusDstAlpha, so the destination's alpha decides the mix.
	/// </summary>
	public IEnumerator colorControll2aaaaaaaa ()
	{
		// An unchanged code again clears both flags and returns at once.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// Parsing writes the same shared arrays as the other coroutines, so two of them running
		// together overwrite each other's values.
		for(int colorCodeNum=0;colorCodeNum < 5;colorCodeNum++){
			_colorCodeR[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9,3))/100;
			_colorCodeG[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+3,3))/100;
			_colorCodeB[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+6,3))/100;
		}
		for(int mt = 0;mt < _defaultMaterials.Length;mt++){
			
			if(_defaultMaterials[mt].name.IndexOf("color1") >= 0){
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color2") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
				
			}else if(_defaultMaterials[mt].name.IndexOf("color3") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color4") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.8f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color5") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials[mt].color = new Color (_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}
				else{
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
				
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("JKR")>=0){
				
				_defaultMaterials[mt].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[mt].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
				
			}else if(_defaultMaterials[mt].name.IndexOf("TRSP") >= 0){
				_defaultMaterials[mt].SetFloat("_Mode", 2);
				// Only these two blend factors differ from colorControll2; the keywords, alpha
				// 200/255 and the second-group tint are the same.
				_defaultMaterials[mt].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.DstAlpha);
				_defaultMaterials[mt].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusDstAlpha);
				_defaultMaterials[mt].SetInt("_ZWrite", 0);
				_defaultMaterials[mt].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[mt].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[mt].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[mt].SetFloat("_SmoothnessTextureChannel",1.0f);
				
				_defaultMaterials[mt].SetColor("_Color", new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],200/255f));
				_defaultMaterials[mt].SetColor ("_SpecColor",new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],200/255f));
				
				_defaultMaterials[mt].SetFloat("_SpecularHighlights", 1f);
				_defaultMaterials[mt].SetFloat("_GlossyReflections", 1f);
			}
			
			// One material per frame here as well.
			yield return null;
		}
		
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}
		else{
			_renderer2.materials = _defaultMaterials;
		}
		
		
		
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
		{
			
			StartCoroutine("lightEmittion");
			
		}
		
		
		// The flags are reset after the one-second delay only outside always-repaint mode.
		if(!commonVariables._alwaysRepaintMode) {
			//永遠に待つ用に作ったのをいじっただけ
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}	
		
	}
	
	/// <summary>
	/// Same flow as colorControll2, but TRSP materials get a fixed black tint instead of the second
	/// color group.
	/// </summary>
	public IEnumerator colorControll2TransSide ()
	{
		// Matching codes end the coroutine before any parsing.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for(int colorCodeNum=0;colorCodeNum < 5;colorCodeNum++){
			_colorCodeR[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9,3))/100;
			_colorCodeG[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+3,3))/100;
			_colorCodeB[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+6,3))/100;
		}
		for(int mt = 0;mt < _defaultMaterials.Length;mt++){
			
			if(_defaultMaterials[mt].name.IndexOf("color1") >= 0){
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color2") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
				
			}else if(_defaultMaterials[mt].name.IndexOf("color3") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color4") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.8f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color5") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials[mt].color = new Color (_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}
				else{
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
				
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("JKR")>=0){
				
				_defaultMaterials[mt].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[mt].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
				
			}else if(_defaultMaterials[mt].name.IndexOf("TRSP") >= 0){
				_defaultMaterials[mt].SetFloat("_Mode", 2);
				_defaultMaterials[mt].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[mt].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[mt].SetInt("_ZWrite", 0);
				_defaultMaterials[mt].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[mt].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[mt].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[mt].SetFloat("_SmoothnessTextureChannel",1.0f);
				
				// Opaque black with alpha 1 ignores the color code, so under Fade blending these
				// surfaces draw fully black.
				_defaultMaterials[mt].SetColor("_Color", new Color (0,0,0,1f));
				_defaultMaterials[mt].SetColor ("_SpecColor",new Color (0,0,0,1f));
				
				_defaultMaterials[mt].SetFloat("_SpecularHighlights", 1f);
				_defaultMaterials[mt].SetFloat("_GlossyReflections", 1f);
			}
			
			// Yields once per material, as in the other variants.
			yield return null;
		}
		
		// The assigned renderer is chosen by _skining, as in the other variants.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}
		else{
			_renderer2.materials = _defaultMaterials;
		}
		
		
		
		// The same four conditions decide whether lightEmittion starts.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
		{
			
			StartCoroutine("lightEmittion");
			
		}
		
		
		// Outside always-repaint mode both flags are cleared one second after the renderer is
		// updated.
		if(!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}	
		
	}
	
	/// <summary>
	/// Same as colorControll2TransSide except the TRSP color values.
	/// </summary>
	public IEnumerator colorControll2TransSideS ()
	{
		// An unchanged code clears the flags and returns without work.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for(int colorCodeNum=0;colorCodeNum < 5;colorCodeNum++){
			_colorCodeR[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9,3))/100;
			_colorCodeG[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+3,3))/100;
			_colorCodeB[colorCodeNum] = float.Parse(_buildingData._colorCode.Substring(colorCodeNum*9+6,3))/100;
		}
		for(int mt = 0;mt < _defaultMaterials.Length;mt++){
			
			if(_defaultMaterials[mt].name.IndexOf("color1") >= 0){
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color2") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.55f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
				
			}else if(_defaultMaterials[mt].name.IndexOf("color3") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color4") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.8f);
				_defaultMaterials[mt].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 1.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 1.0f);
				
				_defaultMaterials[mt].color = new Color (_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("color5") >= 0){
				
				_defaultMaterials[mt].SetFloat("_Metallic",0.7f);
				_defaultMaterials[mt].SetFloat("_Glossiness",1f);
				_defaultMaterials[mt].SetFloat ("_SpecularHighlights", 0.0f);
				_defaultMaterials[mt].SetFloat ("_GlossyReflections", 0.0f);
				_defaultMaterials[mt].color = new Color (_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}
				else{
					_defaultMaterials[mt].SetColor("_EmissionColor",new Color (_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
				
				
				
			}else if(_defaultMaterials[mt].name.IndexOf("JKR")>=0){
				
				_defaultMaterials[mt].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[mt].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
				
			}else if(_defaultMaterials[mt].name.IndexOf("TRSP") >= 0){
				_defaultMaterials[mt].SetFloat("_Mode", 2);
				_defaultMaterials[mt].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[mt].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[mt].SetInt("_ZWrite", 0);
				_defaultMaterials[mt].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[mt].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[mt].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[mt].SetFloat("_SmoothnessTextureChannel",1.0f);
				
				// The alpha component is passed as 0xFF, which is 255, while the RGB channels stay
				// 0. The specular color gets the same value.
				_defaultMaterials[mt].SetColor("_Color", new Color (0,0,0,0xFF));
				_defaultMaterials[mt].SetColor ("_SpecColor",new Color (0,0,0,0xFF));
				
				_defaultMaterials[mt].SetFloat("_SpecularHighlights", 1f);
				_defaultMaterials[mt].SetFloat("_GlossyReflections", 1f);
			}
			
			// Yields once per material, like the other three coroutines.
			yield return null;
		}
		
		// The finished array goes to _renderer when _skining is true, else to _renderer2.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}
		else{
			_renderer2.materials = _defaultMaterials;
		}
		
		
		
		// The lightEmittion conditions are the same as in the other variants.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
		{
			
			StartCoroutine("lightEmittion");
			
		}
		
		
		// After the one-second wait both flags return to false, unless always-repaint mode keeps
		// them set.
		if(!commonVariables._alwaysRepaintMode) {
			//永遠に待つ用に作ったのをいじっただけ
			yield return new WaitForSeconds (1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}	
		
	}
	
	
}
