/*
 * Recolors a model's materials from a text color code. Each coroutine reads five RGB slots out of
 * _buildingData._colorCode into the shared _colorCodeR/G/B arrays. It then walks _defaultMaterials
 * one material per frame, setting surface values and colors according to substrings in each
 * material's name, and finally assigns the array to one of two renderers. All four coroutines
 * follow that path and share the flags _refreshColorOnce and _status._colorRefreshSw, which each
 * one clears either at once when the code matches _colorcodeLog or a second after painting. They
 * differ only in how "TRSP" materials blend and how metallic they are.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	/// <summary>
	/// Transparent materials here get straight alpha blending (SrcAlpha with OneMinusSrcAlpha,
	/// keyword _ALPHABLEND_ON) under _Mode 2, which the Standard shader treats as its Fade mode.
	/// </summary>
	IEnumerator loadBuildingColorCo(){
		
		
		// When the code equals _colorcodeLog nothing is parsed or painted; both refresh flags are
		// cleared right away, so the request ends without any work.
		if (_colorcodeLog == _buildingData._colorCode) {
			
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		// Slot i covers nine characters starting at 9*i, three digits per channel, each divided by
		// 100, so a slot reading "100050000" gives R 1.0, G 0.5, B 0.0. The string needs at least
		// 45 characters and every three-character piece must parse, or Substring or float.Parse
		// throws and the coroutine ends before reaching the lines that clear the flags. Digits
		// above 100 give channels above 1.
		for (int i = 0; i < 5; i++) {
			
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(9 * i , 3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 3, 3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 6, 3))/100;
		}	

		// Branches are tested in order and the first substring found wins, so a name holding both
		// "color2" and "TRSP" is painted only as color2. Names matching none keep their values but
		// are still assigned to the renderer below.
		for (int i = 0; i < _defaultMaterials.Length; i++) {
			
			// The first four slots differ only in metallic and glossiness values; each uses the
			// parsed color at index 0 to 3 in turn.
			if (_defaultMaterials[i].name.IndexOf("color1") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color2") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color3") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color4") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if(_defaultMaterials[i].name.IndexOf("color5") >= 0){
				// The fifth slot turns off specular highlights and reflections and adds an
				// emission made from the same color scaled up: a channel of 0.5 gives an emission
				// of 0.9 when _brighter is set and 0.6 otherwise.
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);
				_defaultMaterials[i].color = new Color( _colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f , _colorCodeB[4] * 1.8f));
				}
				else{
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f , _colorCodeB[4] * 1.2f));
				}
			}
			else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0){
				
				// "JKR" materials ignore the color code and get a fixed red, with an emission
				// above 1 on the red channel.
				_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[i].SetColor ("_EmissionColor",  new Color(1.3f,0.3f,0.3f));
				
			}
			else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0){
				
				// Setting _Mode alone does not change how an existing material renders, so the
				// blend factors, depth write, keywords and render queue are set together with it;
				// 3000 is the transparent queue.
				_defaultMaterials[i].SetFloat("_Mode", 2);
				_defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i].SetInt("_ZWrite", 0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i].renderQueue = 3000;
				
				
				
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				// Transparent parts take the second slot's color at half alpha, so their hue
				// matches the "color2" parts.
				_defaultMaterials[i].SetColor("_Color", new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.5f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				
			}
			// Yielding after every material spreads the work over frames: with twelve materials
			// the renderer is updated about twelve frames after the loop starts.
			yield return null;
		}
		
		// _skining decides which of the two renderers receives the painted array; the other
		// renderer is not touched.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// lightEmittion starts only when all four conditions hold. Because it is started by its
		// string name, StopCoroutine with the same name can stop it.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)StartCoroutine("lightEmittion");


		// In always-repaint mode the coroutine ends here without clearing the two flags, so they
		// stay as the caller set them.
		if(commonVariables._alwaysRepaintMode)yield break;
		// Otherwise the flags are cleared one second after the materials are assigned, not at
		// once.
		yield return new WaitForSeconds(1);
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}
	
	/// <summary>
	/// Works like loadBuildingColorCo, except transparent materials stay in _Mode 2 but switch to
	/// additive blending (One, One) with _ALPHAPREMULTIPLY_ON.
	/// </summary>
	IEnumerator loadBuildingColorCo2(){
		
		
		if (_colorcodeLog == _buildingData._colorCode) {
			
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for (int i = 0; i < 5; i++) {
			
			// All four coroutines write the same _colorCodeR/G/B arrays. If two of them run at
			// once, one can overwrite the other's parsed values between the frames of its painting
			// loop.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(9 * i , 3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 3, 3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 6, 3))/100;
		}	
		
		for (int i = 0; i < _defaultMaterials.Length; i++) {
			
			if (_defaultMaterials[i].name.IndexOf("color1") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color2") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color3") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color4") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if(_defaultMaterials[i].name.IndexOf("color5") >= 0){
				
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);
				_defaultMaterials[i].color = new Color( _colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f , _colorCodeB[4] * 1.8f));
				}
				else{
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f , _colorCodeB[4] * 1.2f));
				}
			}
			else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0){
				
				_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[i].SetColor ("_EmissionColor",  new Color(1.3f,0.3f,0.3f));
				
			}
			else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0){
				
				_defaultMaterials[i].SetFloat("_Mode", 2);
				// Source and destination are summed, so these parts brighten whatever lies behind
				// them; darker colors add less.
				_defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_ZWrite", 0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i].renderQueue = 3000;
				
				
				
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetColor("_Color", new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.5f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				
			}
			// The materials in _defaultMaterials are changed in place, so any renderer already
			// using these same instances shows each change before the assignment below.
			yield return null;
		}
		
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)StartCoroutine("lightEmittion");
		
		
		if(commonVariables._alwaysRepaintMode)yield break;
		yield return new WaitForSeconds(1);
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

	/// <summary>
	/// Works like loadBuildingColorCo2, except transparent materials are put in _Mode 3, the
	/// Standard shader's Transparent mode, still with additive One/One blending.
	/// </summary>
	IEnumerator loadBuildingColorCo3(){
		
		
		if (_colorcodeLog == _buildingData._colorCode) {
			
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for (int i = 0; i < 5; i++) {
			
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(9 * i , 3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 3, 3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 6, 3))/100;
		}	
		
		// Materials are matched by name on every run, so renaming one in its asset changes which
		// branch it falls into, if any.
		for (int i = 0; i < _defaultMaterials.Length; i++) {
			
			if (_defaultMaterials[i].name.IndexOf("color1") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color2") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color3") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color4") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if(_defaultMaterials[i].name.IndexOf("color5") >= 0){
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);
				_defaultMaterials[i].color = new Color( _colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f , _colorCodeB[4] * 1.8f));
				}
				else{
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f , _colorCodeB[4] * 1.2f));
				}
			}
			else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0){
				
				_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[i].SetColor ("_EmissionColor",  new Color(1.3f,0.3f,0.3f));
				
			}
			else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0){
				
				// Only the mode number differs from the second coroutine; blend factors, keywords
				// and queue are the same.
				_defaultMaterials[i].SetFloat("_Mode", 3);
				_defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_ZWrite", 0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i].renderQueue = 3000;
				
				
				
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetColor("_Color", new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.5f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				
			}
			// One material is handled per frame here too, so the renderer keeps its previous array
			// until every material has been visited.
			yield return null;
		}
		
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)StartCoroutine("lightEmittion");
		
		
		if(commonVariables._alwaysRepaintMode)yield break;
		yield return new WaitForSeconds(1);
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

	/// <summary>
	/// Works like loadBuildingColorCo3, except transparent materials are fully metallic (1 instead
	/// of 0.55).
	/// </summary>
	IEnumerator loadBuildingColorCo4(){
		
		
		if (_colorcodeLog == _buildingData._colorCode) {
			
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for (int i = 0; i < 5; i++) {
			
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(9 * i , 3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 3, 3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(9 * i + 6, 3))/100;
		}	
		
		for (int i = 0; i < _defaultMaterials.Length; i++) {
			
			if (_defaultMaterials[i].name.IndexOf("color1") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color2") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color3") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
			}
			else if (_defaultMaterials[i].name.IndexOf("color4") >= 0) {
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				_defaultMaterials[i].color = new Color( _colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
			}
			else if(_defaultMaterials[i].name.IndexOf("color5") >= 0){
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);
				_defaultMaterials[i].color = new Color( _colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
				if(_brighter){
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f , _colorCodeB[4] * 1.8f));
				}
				else{
					_defaultMaterials[i].SetColor ("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f , _colorCodeB[4] * 1.2f));
				}
			}
			else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0){
				
				_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[i].SetColor ("_EmissionColor",  new Color(1.3f,0.3f,0.3f));
				
			}
			else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0){
				
				_defaultMaterials[i].SetFloat("_Mode", 3);
				_defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.One);
				_defaultMaterials[i].SetInt("_ZWrite", 0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[i].renderQueue = 3000;
				
				
				
				// Full metallic leaves the transparent parts with no diffuse term, so their look
				// comes from reflections tinted by the second slot's color.
				_defaultMaterials[i].SetFloat("_Metallic",1f);
				_defaultMaterials[i].SetFloat("_Glossiness",1);
				_defaultMaterials[i].SetColor("_Color", new Color( _colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.5f));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);
				
			}
			yield return null;
		}
		
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
		
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)StartCoroutine("lightEmittion");
		
		
		if(commonVariables._alwaysRepaintMode)yield break;
		// WaitForSeconds counts scaled game time, so while Time.timeScale is 0 this wait never
		// ends and the flags stay set.
		yield return new WaitForSeconds(1);
		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

}
