/*
 * Recolours the object's materials from a packed colour-code string in _buildingData, through four
 * coroutine variants that differ only in how materials named with "TRSP" are tinted. Each variant
 * compares the code with _colorcodeLog and exits early when they match. Otherwise it parses five
 * RGB colours and walks _defaultMaterials one material per frame, setting properties by name
 * substring. It then hands the array to whichever renderer _skining selects. Afterwards it may
 * start the lightEmittion coroutine and, unless _alwaysRepaintMode is set, waits one second before
 * clearing _status._colorRefreshSw and _refreshColorOnce, the flags it shares with the rest of the
 * class.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {
	
	//色変更に関する処理(自身の状態が切り替わったら更新する)
	
	
	IEnumerator _colorRefresh(){
		// The early exit clears both refresh flags before the first yield, so a refresh requested
		// with an unchanged code finishes at once without touching any material or renderer.
		if(_colorcodeLog == _buildingData._colorCode){//以前のカラーからの変更がない場合は更新しない
			//続きの更新を止める
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			//処理を抜ける
			yield break;
		}
		
		//色の抽出処理群
		for(int i = 0; i < 5; i++){
			// Each colour takes 9 characters, three digits per channel, and each channel is
			// divided by 100, so the code needs at least 45 parseable characters or Substring and
			// float.Parse throw. Example: a first block of "100050000" gives R 1.00, G 0.50, B
			// 0.00. Digits above 100 give channel values above 1.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9, 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3, 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6, 3)) / 100;
		}
		
			//全色共通プロパティ体
			for(int i = 0; i < _defaultMaterials.Length; i++){
				// Matching is by substring and follows this branch order, so a name containing
				// several keys takes the first branch that matches. A name with none of the keys
				// is left unchanged but still costs a frame.
				if(_defaultMaterials[i].name.IndexOf("color1") >= 0){
					_defaultMaterials[i].SetFloat("_Metallic", 0.55f);
					_defaultMaterials[i].SetFloat("_Glossiness", 0.98f);
					_defaultMaterials[i].SetFloat("_SpecularHighlights", 1.0f);
					_defaultMaterials[i].SetFloat("_GlossyReflections", 1.0f);
					// Palette slots 0 to 4 feed the color1 to color5 materials in turn. The RGB of
					// slot 1 is reused further down for TRSP materials.
					_defaultMaterials[i].color = new Color(_colorCodeR[0], 
														  _colorCodeG[0], //金属度＿光沢度＿反射
														  _colorCodeB[0]);
				}else if(_defaultMaterials[i].name.IndexOf("color2") >= 0){
					_defaultMaterials[i].SetFloat("_Metallic", 0.55f);
					_defaultMaterials[i].SetFloat("_Glossiness", 1.0f);
					_defaultMaterials[i].SetFloat("_SpecularHighlights", 1.0f);
					_defaultMaterials[i].SetFloat("_GlossyReflections", 1.0f);
					_defaultMaterials[i].color = new Color(_colorCodeR[1], 
														  _colorCodeG[1], //金属度＿光沢度＿反射
														  _colorCodeB[1]);
				}else if(_defaultMaterials[i].name.IndexOf("color3") >= 0){
					_defaultMaterials[i].SetFloat("_Metallic", 0.7f);
					_defaultMaterials[i].SetFloat("_Glossiness", 0.85f);
					_defaultMaterials[i].SetFloat("_SpecularHighlights", 1.0f);
					_defaultMaterials[i].SetFloat("_GlossyReflections", 1.0f);
					_defaultMaterials[i].color = new Color(_colorCodeR[2], 
														  _colorCodeG[2], //金属度＿光沢度＿反射
														  _colorCodeB[2]);
				}else if(_defaultMaterials[i].name.IndexOf("color4") >= 0){
					_defaultMaterials[i].SetFloat("_Metallic", 0.8f);
					_defaultMaterials[i].SetFloat("_Glossiness", 0.438f);
					_defaultMaterials[i].SetFloat("_SpecularHighlights", 1.0f);
					_defaultMaterials[i].SetFloat("_GlossyReflections", 1.0f);
					_defaultMaterials[i].color = new Color(_colorCodeR[3], 
														  _colorCodeG[3], //金属度＿光沢度＿反射
														  _colorCodeB[3]);
				}else if(_defaultMaterials[i].name.IndexOf("color5") >= 0){
					_defaultMaterials[i].SetFloat("_Metallic", 0.7f);
					_defaultMaterials[i].SetFloat("_Glossiness", 1.0f);
					_defaultMaterials[i].SetFloat("_SpecularHighlights", 0.0f);
					_defaultMaterials[i].SetFloat("_GlossyReflections", 0.0f);
					_defaultMaterials[i].color = new Color(_colorCodeR[4], 
														  _colorCodeG[4], //金属度＿光沢度＿反射
														  _colorCodeB[4]);
					// color5 is the only palette material given emission: its base colour scaled
					// by 1.8 when _brighter is set, else by 1.2, so a channel of 0.5 glows at 0.9
					// or 0.6.
					if(_brighter == true){
						_defaultMaterials[i].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.8f, 
																				  _colorCodeG[4]*1.8f, //発光強調
																				  _colorCodeB[4]*1.8f));}
					else{
						_defaultMaterials[i].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2f, 
																				  _colorCodeG[4]*1.2f, //発光
																				  _colorCodeB[4]*1.2f));}
				}else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0){
					// JKR materials ignore the colour code and get a fixed red. Their emission of
					// 1.3 on red goes past the 0 to 1 range used by the base colour, so the glow
					// is stronger than the surface tint.
					_defaultMaterials[i].color = new Color(1.0f, 0.2f, 0.2f);
					_defaultMaterials[i].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
				}else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0){
					// In this variant TRSP materials are tinted through the main colour, using
					// palette slot 1 with alpha 0.7.
					_defaultMaterials[i].color = new Color(_colorCodeR[1], 
														  _colorCodeG[1],
														  _colorCodeB[1],
														  0.7f);//透明度
				}
				//1フレーム停止(色が同時に決まる感じに見せる為)
				yield return null;
				continue;
			}
			
			//ここで改めてアサイン
			if(_skining == true){
				// Materials are edited across several frames but only handed to the renderer after
				// the loop, so the renderer receives the whole recoloured set in one assignment.
				_renderer.materials = _defaultMaterials;
			}else{
				_renderer2.materials = _defaultMaterials;}
			
			//発光エフェクトの実行(セレモニーの為だけに実装中)
			if(commonVariables._currentPlace == 1 &&
			   _status._myNumber == 0 &&
			   config._debugRaceMode == false && commonVariables._cv_raceStatus < 2){
				// The effect is started by name, so this component needs a coroutine method called
				// lightEmittion. It runs only when _currentPlace is 1, _myNumber is 0, debug race
				// mode is off and _cv_raceStatus is below 2.
				StartCoroutine("lightEmittion");}
			
			//すぐ色を変えない時は完了まで1秒遅延
			if(commonVariables._alwaysRepaintMode == false){
				// With _alwaysRepaintMode on, the coroutine ends without this wait and leaves
				// _colorRefreshSw and _refreshColorOnce as they were. Otherwise both are cleared
				// only one second after the renderer got its materials.
				yield return new WaitForSeconds(1.0f);
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;}
			
		//終り
	}
	
	//透明部分をスペキュラで着色する版
	IEnumerator _colorRefreshSpecular(){
		if(_colorcodeLog == _buildingData._colorCode){//以前のカラーからの変更がない場合は更新しない
			//続きの更新を止める
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			//処理を抜ける
			yield break;
		}
		
		//色の抽出処理群
		for(int i = 0; i < 5; i++){
			// Parsing writes into the shared _colorCodeR, _colorCodeG and _colorCodeB arrays,
			// overwriting values from any earlier refresh. Each array must hold at least five
			// entries.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9, 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3, 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6, 3)) / 100;
		}
		
			//全色共通プロパティ体
			for(int i = 0; i < _defaultMaterials.Length; i++){
				Material mat = _defaultMaterials[i];
				if(mat.name.IndexOf("color1") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 0.98f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);//金属度＿光沢度＿反射
				}else if(mat.name.IndexOf("color2") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
				}else if(mat.name.IndexOf("color3") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 0.85f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
				}else if(mat.name.IndexOf("color4") >= 0){
					mat.SetFloat("_Metallic", 0.8f);
					mat.SetFloat("_Glossiness", 0.438f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
				}else if(mat.name.IndexOf("color5") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 0.0f);
					mat.SetFloat("_GlossyReflections", 0.0f);
					mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
					// Same multipliers as the if/else form in _colorRefresh: 1.8 when _brighter is
					// set, 1.2 otherwise.
					float glow = _brighter ? 1.8f : 1.2f;//発光(強調時は強め)
					mat.SetColor("_EmissionColor", new Color(_colorCodeR[4]*glow, _colorCodeG[4]*glow, _colorCodeB[4]*glow));
				}else if(mat.name.IndexOf("JKR") >= 0){
					mat.color = new Color(1.0f, 0.2f, 0.2f);
					mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
				}else if(mat.name.IndexOf("TRSP") >= 0){
					// Here the TRSP main colour is black at alpha 0.7, and palette slot 1 goes
					// into _SpecColor at full alpha. The tint therefore comes from the specular
					// colour rather than the base colour.
					mat.SetColor("_Color", new Color(0.0f, 0.0f, 0.0f, 0.7f));//透明度
					mat.SetColor("_SpecColor", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]));
					mat.SetFloat("_Glossiness", 0.7f);
					// _Glossiness 0.7 and _SmoothnessTextureChannel 1 are set only in this
					// variant. The other TRSP branches leave these properties as the material
					// already had them.
					mat.SetFloat("_SmoothnessTextureChannel", 1.0f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
				}
				//1フレーム停止
				yield return null;
			}
			
			//ここで改めてアサイン
			if(_skining){
				_renderer.materials = _defaultMaterials;
			}else{
				_renderer2.materials = _defaultMaterials;}
			
			//発光エフェクトの実行
			if(commonVariables._currentPlace == 1 && _status._myNumber == 0 &&
			   !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
				StartCoroutine("lightEmittion");}
			
			//すぐ色を変えない時は完了まで1秒遅延
			if(!commonVariables._alwaysRepaintMode){
				yield return new WaitForSeconds(1.0f);
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;}
	}
	
	//透明部分のスペキュラにも透明度を持たせる版
	IEnumerator _colorRefreshSpecularAlpha(){
		if(_colorcodeLog == _buildingData._colorCode){//変更がない場合は更新しない
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		//色の抽出
		for(int i = 0; i < 5; i++){
			// A code shorter than 45 characters fails here, before any material is changed. Both
			// flags then stay set, because the clearing steps below are never reached.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9, 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3, 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6, 3)) / 100;
		}
		
			for(int i = 0; i < _defaultMaterials.Length; i++){
				Material mat = _defaultMaterials[i];
				if(mat.name.IndexOf("color1") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 0.98f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
				}else if(mat.name.IndexOf("color2") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
				}else if(mat.name.IndexOf("color3") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 0.85f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
				}else if(mat.name.IndexOf("color4") >= 0){
					mat.SetFloat("_Metallic", 0.8f);
					mat.SetFloat("_Glossiness", 0.438f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
				}else if(mat.name.IndexOf("color5") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 0.0f);
					mat.SetFloat("_GlossyReflections", 0.0f);
					mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
					float glow = _brighter ? 1.8f : 1.2f;
					mat.SetColor("_EmissionColor", new Color(_colorCodeR[4]*glow, _colorCodeG[4]*glow, _colorCodeB[4]*glow));
				}else if(mat.name.IndexOf("JKR") >= 0){
					mat.color = new Color(1.0f, 0.2f, 0.2f);
					mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
				}else if(mat.name.IndexOf("TRSP") >= 0){
					mat.SetColor("_Color", new Color(0.0f, 0.0f, 0.0f, 0.7f));
					// Unlike _colorRefreshSpecular, the specular colour here also carries alpha
					// 0.7, and _Glossiness and _SmoothnessTextureChannel are not touched.
					mat.SetColor("_SpecColor", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
				}
				// One material per frame means that with 12 materials the renderer is reassigned
				// 12 frames after the coroutine starts.
				yield return null;
			}
			
			if(_skining){
				_renderer.materials = _defaultMaterials;
			}else{
				_renderer2.materials = _defaultMaterials;}
			
			if(commonVariables._currentPlace == 1 && _status._myNumber == 0 &&
			   !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
				StartCoroutine("lightEmittion");}
			
			if(!commonVariables._alwaysRepaintMode){
				yield return new WaitForSeconds(1.0f);
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;}
	}
	
	//透明部分を本体色とスペキュラの両方で着色する版
	IEnumerator _colorRefreshColorAndSpecular(){
		// Returning through this guard when the code matches _colorcodeLog leaves every material
		// and both renderers as they are.
		if(_colorcodeLog == _buildingData._colorCode){//変更がない場合は更新しない
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		//色の抽出
		for(int i = 0; i < 5; i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9, 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3, 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6, 3)) / 100;
		}
		
			for(int i = 0; i < _defaultMaterials.Length; i++){
				Material mat = _defaultMaterials[i];
				if(mat.name.IndexOf("color1") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 0.98f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
				}else if(mat.name.IndexOf("color2") >= 0){
					mat.SetFloat("_Metallic", 0.55f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
				}else if(mat.name.IndexOf("color3") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 0.85f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
				}else if(mat.name.IndexOf("color4") >= 0){
					mat.SetFloat("_Metallic", 0.8f);
					mat.SetFloat("_Glossiness", 0.438f);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
					mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
				}else if(mat.name.IndexOf("color5") >= 0){
					mat.SetFloat("_Metallic", 0.7f);
					mat.SetFloat("_Glossiness", 1.0f);
					mat.SetFloat("_SpecularHighlights", 0.0f);
					mat.SetFloat("_GlossyReflections", 0.0f);
					mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
					float glow = _brighter ? 1.8f : 1.2f;
					mat.SetColor("_EmissionColor", new Color(_colorCodeR[4]*glow, _colorCodeG[4]*glow, _colorCodeB[4]*glow));
				}else if(mat.name.IndexOf("JKR") >= 0){
					mat.color = new Color(1.0f, 0.2f, 0.2f);
					mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
				}else if(mat.name.IndexOf("TRSP") >= 0){
					// One colour, palette slot 1 at alpha 0.7, is written to both _Color and
					// _SpecColor. This combines the main-colour tint of _colorRefresh with the
					// specular tint of _colorRefreshSpecularAlpha.
					Color trsp = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f);
					mat.SetColor("_Color", trsp);
					mat.SetColor("_SpecColor", trsp);
					mat.SetFloat("_SpecularHighlights", 1.0f);
					mat.SetFloat("_GlossyReflections", 1.0f);
				}
				yield return null;
			}
			
			// _renderer2 is used whenever _skining is false and _renderer otherwise, so the
			// renderer for the current setting must be assigned before any variant reaches this
			// point.
			if(_skining){
				_renderer.materials = _defaultMaterials;
			}else{
				_renderer2.materials = _defaultMaterials;}
			
			if(commonVariables._currentPlace == 1 && _status._myNumber == 0 &&
			   !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
				StartCoroutine("lightEmittion");}
			
			// As in the other variants, the one-second wait delays only the clearing of the flags.
			// The materials and renderer are already updated by this point.
			if(!commonVariables._alwaysRepaintMode){
				yield return new WaitForSeconds(1.0f);
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;}
	}
}
