/*
 * Recolours a model's materials from a packed colour-code string held by _buildingData. There are
 * four coroutine variants, and they differ only in how materials named with "TRSP" are set up for
 * transparency. Each variant returns early when _colorcodeLog equals the current code. Otherwise
 * it parses five RGB slots into the shared _colorCodeR/G/B arrays, walks _defaultMaterials one
 * material per frame, picks settings by a substring of each material's name, and then hands the
 * whole array to _renderer or _renderer2. Afterwards it may start lightEmittion, and it clears
 * _status._colorRefreshSw and _refreshColorOnce unless _alwaysRepaintMode is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;// LIST REQUIRED
using System;

public partial class colorChanger : MonoBehaviour {

	/// <summary>
	/// Baseline variant: the TRSP branch only sets _Mode and the alpha keywords, so the material's
	/// blend factors and depth writing keep whatever values they already had.
	/// </summary>
	IEnumerator setColor(){

		//照会
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		//合成式計算
		for(int i=0;i<5;i++){
			// The code holds five slots of nine digits each, three per channel in hundredths, so
			// it must be at least 45 characters long: "100050000" in slot 0 gives R=1.00, G=0.50,
			// B=0.00, and "150" would give 1.5. Substring throws on a shorter string and
			// float.Parse throws on non-numeric text; either ends the coroutine and leaves both
			// flags as they were.
			_colorCodeR[i]=float.Parse(_buildingData._colorCode.Substring(i*9,3))/100f;
			_colorCodeG[i]=float.Parse(_buildingData._colorCode.Substring(i*9+3,3))/100f;
			_colorCodeB[i]=float.Parse(_buildingData._colorCode.Substring(i*9+6,3))/100f;
		}

		// One material is handled per frame because of the yield at the end of the loop body, so a
		// model with 12 materials needs 12 frames before a renderer receives the array.
		for (int i=0;i<_defaultMaterials.Length;i++){
			// Branches are tested in order and only the first match applies, matching a substring
			// anywhere in the name. A name containing both "color2" and "TRSP" is treated as
			// color2, and "color1" also matches "color10". Materials that match none of the seven
			// patterns are left unchanged but still cost a frame.
			if(_defaultMaterials[i].name.IndexOf("color1")>=0){
				_defaultMaterials[i].SetFloat("_Metallic",(float)0.55);//金属性
				_defaultMaterials[i].SetFloat("_Glossiness",(float)0.98);//なめらかさ BuiltionのみSpecularColorと連動

				_defaultMaterials[i].SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",1);//90度方向フラグ

				// Slot 0 of the code drives color1, slot 1 drives color2, and so on up to slot 4
				// for color5. The metallic and smoothness values are fixed per slot and are not
				// taken from the code.
				_defaultMaterials[i].color=new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(_defaultMaterials[i].name.IndexOf("color2")>=0){
				_defaultMaterials[i].SetFloat("_Metallic",(float)0.55);//金属性
				_defaultMaterials[i].SetFloat("_Glossiness",1);//なめらかさ BuiltionのみSpecularColorと連動

				_defaultMaterials[i].SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",1);//90度方向フラグ


				_defaultMaterials[i].color=new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(_defaultMaterials[i].name.IndexOf("color3")>=0){
				_defaultMaterials[i].SetFloat("_Metallic",(float)0.7);//金属性
				_defaultMaterials[i].SetFloat("_Glossiness",(float)0.85);//なめらかさ BuiltionのみSpecularColorと連動

				_defaultMaterials[i].SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",1);//90度方向フラグ


				_defaultMaterials[i].color=new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(_defaultMaterials[i].name.IndexOf("color4")>=0){
				_defaultMaterials[i].SetFloat("_Metallic",(float)0.8);//金属性
				_defaultMaterials[i].SetFloat("_Glossiness",(float)0.438);//なめらかさ BuiltionのみSpecularColorと連動

				_defaultMaterials[i].SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",1);//90度方向フラグ


				_defaultMaterials[i].color=new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(_defaultMaterials[i].name.IndexOf("color5")>=0){
				_defaultMaterials[i].SetFloat("_Metallic",(float)0.7);//金属性
				_defaultMaterials[i].SetFloat("_Glossiness",1);//なめらかさ BuiltionのみSpecularColorと連動

				// Unlike the other slots, color5 turns off specular highlights and glossy
				// reflections, and it is the only code-driven slot that also sets emission.
				_defaultMaterials[i].SetFloat("_SpecularHighlights",(float)0);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",(float)0);//90度方向フラグ


				_defaultMaterials[i].color=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Emission is the slot-4 colour scaled by 1.8 or 1.2, so R=0.5 gives 0.9 when
				// _brighter is true and 0.6 otherwise; bright inputs produce components above 1.
				if(_brighter){
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}else{
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}


			}else if(_defaultMaterials[i].name.IndexOf("JKR")>=0){
				// JKR ignores the colour code and always gets the same red body and red emission.
				_defaultMaterials[i].color=new Color(1,0.2f,0.2f);
				_defaultMaterials[i].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
			}else if(_defaultMaterials[i].name.IndexOf("TRSP")>=0){
				// TRSP reuses slot 1, the color2 colour, for both body and specular colour, with a
				// body alpha of 0.8. Here only _Mode and the keywords change; _SrcBlend, _DstBlend
				// and _ZWrite, which the variants below set, stay untouched.
				_defaultMaterials[i].SetFloat("_Mode",(float) 2);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");

				//Smoothness Source
				_defaultMaterials[i].SetFloat("_SmoothnessTextureChannel",(float)1);
				//Color（BodyColor）
				_defaultMaterials[i].SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.8f));
				//Specular_Color
				_defaultMaterials[i].SetColor("_SpecColor",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],(float)(1)));
				_defaultMaterials[i].SetFloat("_SpecularHighlights",(float)1);//ハイライトフラグ
				_defaultMaterials[i].SetFloat("_GlossyReflections",(float)1);//90度方向フラグ


			}
			// Each material is modified in place right away, but the array is only assigned to a
			// renderer after the last one has been handled.
			yield return null;
		}

		// _skining decides which of the two renderers gets the array; the other renderer is not
		// updated.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		// lightEmittion is started by name only when _currentPlace is 1, _myNumber is 0, debug
		// race mode is off and _cv_raceStatus is below 2.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2){
			StartCoroutine("lightEmittion");
		}
		// In always-repaint mode both flags are left set; otherwise they are cleared one second
		// after the renderer was given the array.
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds (1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;


		}
	}

	/// <summary>
	/// Same as setColor, except that TRSP materials also get _ZWrite 0, so they stop writing depth;
	/// blend factors are still left as they were.
	/// </summary>
	IEnumerator setColorZWriteOff(){

		//照会
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		//合成式計算
		for(int i=0;i<5;i++){
			// Same 45-character, five-slot layout as in setColor.
			_colorCodeR[i]=float.Parse(_buildingData._colorCode.Substring(i*9,3))/100f;
			_colorCodeG[i]=float.Parse(_buildingData._colorCode.Substring(i*9+3,3))/100f;
			_colorCodeB[i]=float.Parse(_buildingData._colorCode.Substring(i*9+6,3))/100f;
		}

		for (int i=0;i<_defaultMaterials.Length;i++){
			// Holds the element in a local; the behaviour matches indexing the array on each call.
			Material m = _defaultMaterials[i];
			if(m.name.IndexOf("color1")>=0){
				m.SetFloat("_Metallic",(float)0.55);//金属性
				m.SetFloat("_Glossiness",(float)0.98);//なめらかさ

				m.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",1);//90度方向フラグ

				m.color=new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(m.name.IndexOf("color2")>=0){
				m.SetFloat("_Metallic",(float)0.55);//金属性
				m.SetFloat("_Glossiness",1);//なめらかさ

				m.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",1);//90度方向フラグ

				m.color=new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(m.name.IndexOf("color3")>=0){
				m.SetFloat("_Metallic",(float)0.7);//金属性
				m.SetFloat("_Glossiness",(float)0.85);//なめらかさ

				m.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",1);//90度方向フラグ

				m.color=new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(m.name.IndexOf("color4")>=0){
				m.SetFloat("_Metallic",(float)0.8);//金属性
				m.SetFloat("_Glossiness",(float)0.438);//なめらかさ

				m.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",1);//90度方向フラグ

				m.color=new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(m.name.IndexOf("color5")>=0){
				m.SetFloat("_Metallic",(float)0.7);//金属性
				m.SetFloat("_Glossiness",1);//なめらかさ

				m.SetFloat("_SpecularHighlights",(float)0);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",(float)0);//90度方向フラグ

				m.color=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Chooses the emission scale in one expression, using the same 1.8 and 1.2 factors
				// as setColor.
				float glow = _brighter ? 1.8f : 1.2f;
				m.SetColor("_EmissionColor",new Color(_colorCodeR[4]*glow,_colorCodeG[4]*glow,_colorCodeB[4]*glow));
			}else if(m.name.IndexOf("JKR")>=0){
				m.color=new Color(1,0.2f,0.2f);
				m.SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
			}else if(m.name.IndexOf("TRSP")>=0){
				m.SetFloat("_Mode",(float) 2);
				// Depth writing off means objects drawn after this material are not hidden behind
				// its surface.
				m.SetInt("_ZWrite", 0);
				m.DisableKeyword("_ALPHATEST_ON");
				m.EnableKeyword("_ALPHABLEND_ON");
				m.DisableKeyword("_ALPHAPREMULTIPLY_ON");

				//Smoothness Source
				m.SetFloat("_SmoothnessTextureChannel",(float)1);
				//Color（BodyColor）
				m.SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.8f));
				//Specular_Color
				m.SetColor("_SpecColor",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],(float)(1)));
				m.SetFloat("_SpecularHighlights",(float)1);//ハイライトフラグ
				m.SetFloat("_GlossyReflections",(float)1);//90度方向フラグ
			}
			yield return null;
		}

		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2){
			StartCoroutine("lightEmittion");
		}
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds (1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Same as setColor, except that TRSP materials get explicit SrcAlpha and OneMinusSrcAlpha
	/// blend factors while depth writing keeps its current value.
	/// </summary>
	IEnumerator setColorAlphaBlend(){

		//照会
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		//合成式計算
		for(int i=0;i<5;i++){
			_colorCodeR[i]=float.Parse(_buildingData._colorCode.Substring(i*9,3))/100f;
			_colorCodeG[i]=float.Parse(_buildingData._colorCode.Substring(i*9+3,3))/100f;
			_colorCodeB[i]=float.Parse(_buildingData._colorCode.Substring(i*9+6,3))/100f;
		}

		for (int i=0;i<_defaultMaterials.Length;i++){
			Material mat = _defaultMaterials[i];
			string matName = mat.name;
			if(matName.IndexOf("color1")>=0){
				mat.SetFloat("_Metallic",(float)0.55);//金属性
				mat.SetFloat("_Glossiness",(float)0.98);//なめらかさ
				mat.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",1);//90度方向フラグ
				mat.color=new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(matName.IndexOf("color2")>=0){
				mat.SetFloat("_Metallic",(float)0.55);//金属性
				mat.SetFloat("_Glossiness",1);//なめらかさ
				mat.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",1);//90度方向フラグ
				mat.color=new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(matName.IndexOf("color3")>=0){
				mat.SetFloat("_Metallic",(float)0.7);//金属性
				mat.SetFloat("_Glossiness",(float)0.85);//なめらかさ
				mat.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",1);//90度方向フラグ
				mat.color=new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(matName.IndexOf("color4")>=0){
				mat.SetFloat("_Metallic",(float)0.8);//金属性
				mat.SetFloat("_Glossiness",(float)0.438);//なめらかさ
				mat.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",1);//90度方向フラグ
				mat.color=new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(matName.IndexOf("color5")>=0){
				mat.SetFloat("_Metallic",(float)0.7);//金属性
				mat.SetFloat("_Glossiness",1);//なめらかさ
				mat.SetFloat("_SpecularHighlights",(float)0);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",(float)0);//90度方向フラグ
				mat.color=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter){
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}else{
					mat.SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
			}else if(matName.IndexOf("JKR")>=0){
				mat.color=new Color(1,0.2f,0.2f);
				mat.SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
			}else if(matName.IndexOf("TRSP")>=0){
				mat.SetFloat("_Mode",(float) 2);
				// Final colour = body colour × alpha + background × (1 − alpha); with the 0.8
				// alpha set below, that is 80% body colour and 20% of what lies behind.
				mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.EnableKeyword("_ALPHABLEND_ON");
				mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");

				//Smoothness Source
				mat.SetFloat("_SmoothnessTextureChannel",(float)1);
				//Color（BodyColor）
				mat.SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.8f));
				//Specular_Color
				mat.SetColor("_SpecColor",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],(float)(1)));
				mat.SetFloat("_SpecularHighlights",(float)1);//ハイライトフラグ
				mat.SetFloat("_GlossyReflections",(float)1);//90度方向フラグ
			}
			yield return null;
		}

		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		// Same lightEmittion condition as in setColor.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2){
			StartCoroutine("lightEmittion");
		}
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds (1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Combines both changes: TRSP materials get alpha blend factors and _ZWrite 0, and their body
	/// alpha is 0.5 instead of 0.8, so the blend mixes half body colour with half background.
	/// </summary>
	IEnumerator setColorTransparent(){

		//照会
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		//合成式計算
		for(int c=0;c<5;c++){
			// The slot index is c here; parsing is the same as in the other variants.
			_colorCodeR[c]=float.Parse(_buildingData._colorCode.Substring(c*9,3))/100f;
			_colorCodeG[c]=float.Parse(_buildingData._colorCode.Substring(c*9+3,3))/100f;
			_colorCodeB[c]=float.Parse(_buildingData._colorCode.Substring(c*9+6,3))/100f;
		}

		// A while loop in which index advances only after the frame yield, giving the same
		// one-material-per-frame pacing as the for loops.
		int index = 0;
		while (index < _defaultMaterials.Length){
			Material target = _defaultMaterials[index];
			if(target.name.IndexOf("color1")>=0){
				target.SetFloat("_Metallic",(float)0.55);//金属性
				target.SetFloat("_Glossiness",(float)0.98);//なめらかさ
				target.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",1);//90度方向フラグ
				target.color=new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(target.name.IndexOf("color2")>=0){
				target.SetFloat("_Metallic",(float)0.55);//金属性
				target.SetFloat("_Glossiness",1);//なめらかさ
				target.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",1);//90度方向フラグ
				target.color=new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(target.name.IndexOf("color3")>=0){
				target.SetFloat("_Metallic",(float)0.7);//金属性
				target.SetFloat("_Glossiness",(float)0.85);//なめらかさ
				target.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",1);//90度方向フラグ
				target.color=new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(target.name.IndexOf("color4")>=0){
				target.SetFloat("_Metallic",(float)0.8);//金属性
				target.SetFloat("_Glossiness",(float)0.438);//なめらかさ
				target.SetFloat("_SpecularHighlights",1);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",1);//90度方向フラグ
				target.color=new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(target.name.IndexOf("color5")>=0){
				target.SetFloat("_Metallic",(float)0.7);//金属性
				target.SetFloat("_Glossiness",1);//なめらかさ
				target.SetFloat("_SpecularHighlights",(float)0);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",(float)0);//90度方向フラグ
				target.color=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Starts at the dimmer 1.2 factor and raises it to 1.8 only when _brighter is
				// true.
				float emission = 1.2f;
				if(_brighter){
					emission = 1.8f;
				}
				target.SetColor("_EmissionColor",new Color(_colorCodeR[4]*emission,_colorCodeG[4]*emission,_colorCodeB[4]*emission));
			}else if(target.name.IndexOf("JKR")>=0){
				target.color=new Color(1,0.2f,0.2f);
				target.SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));
			}else if(target.name.IndexOf("TRSP")>=0){
				// TRSP body colour again comes from slot 1, but at alpha 0.5 instead of 0.8.
				target.SetFloat("_Mode",(float) 2);
				target.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				target.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				// Turning off depth writes keeps the half-transparent surface from hiding objects
				// drawn after it.
				target.SetInt("_ZWrite", 0);
				target.DisableKeyword("_ALPHATEST_ON");
				target.EnableKeyword("_ALPHABLEND_ON");
				target.DisableKeyword("_ALPHAPREMULTIPLY_ON");

				//Smoothness Source
				target.SetFloat("_SmoothnessTextureChannel",(float)1);
				//Color（BodyColor）
				target.SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.5f));
				//Specular_Color
				target.SetColor("_SpecColor",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],(float)(1)));
				target.SetFloat("_SpecularHighlights",(float)1);//ハイライトフラグ
				target.SetFloat("_GlossyReflections",(float)1);//90度方向フラグ
			}
			yield return null;
			index++;
		}

		// Assigns the finished array, choosing the renderer by _skining as in the other variants.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2){
			StartCoroutine("lightEmittion");
		}
		// Same completion rule as the others: both flags are cleared after one second unless
		// always-repaint mode is on.
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds (1.0f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}


}
