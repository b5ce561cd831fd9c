/*
 * Recolours a building's materials from a colour-code string held in its BuildingData, and
 * separately clamps a time-scale value when the online setting changes. Calling _changeColor
 * starts a coroutine that parses five RGB slots from the code and sets colour and surface
 * properties on each material, chosen by material name. It then assigns the whole list to one of
 * two renderers and clears the refresh flags on _status and this component. In always-repaint mode
 * it instead reapplies the same colours every second and never reaches that flag reset.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Color changer.
/// </summary>
public partial class colorChanger : MonoBehaviour {
	//*************
	//共有変数
	//*************
	//自身
	public BuildingData _buildingData;
	/// <summary>
	/// Supplies _colorRefreshSw, which is cleared when a recolour finishes, and _myNumber, which is
	/// checked before starting the light effect.
	/// </summary>
	public Status _status;
	public int _costoGenerationPoint = 0;

	public ParticleSystem[] cannonSpark = null;

	//内部
	int i;
	/// <summary>
	/// Parsed channel values, one index per colour slot; only indices 0 to 4 are filled and read.
	/// </summary>
	float[] _colorCodeR = new float[20];
	float[] _colorCodeG = new float[20];
	float[] _colorCodeB = new float[20];
	float _mapWight = 360f;
	Renderer _renderer;
	/// <summary>
	/// Chooses the renderer that receives the recoloured list: true uses _renderer, false uses
	/// _renderer2.
	/// </summary>
	bool _skining = false;
	Renderer _renderer2;

	bool _isParent = false;
	string _colorcodeLog;

	/// <summary>
	/// Selects emission strength for color5 materials: 1.8 times the slot colour when true, 1.2
	/// times when false.
	/// </summary>
	bool _brighter = false;
	Material[] _defaultMaterials;

	/// <summary>
	/// Cleared together with _status._colorRefreshSw when a recolour ends or is skipped.
	/// </summary>
	public bool _refreshColorOnce = false;
	//******************
	//time config
	float _maintimescale =  0f;
	bool _timeIsSet = false;

	//*************
	//共有メソッド
	//*************
	/// <summary>
	/// 色を指定して色を変える
	/// </summary>
	public void _changeColor() {
		// Returns at once; the recolour runs across later frames, so callers see the flags cleared
		// only after it finishes.
		StartCoroutine(_changeColor_co());
	}

	IEnumerator _changeColor_co() {
		// If the code matches the last logged one, nothing is repainted and both refresh flags are
		// cleared straight away.
		if(_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		//RGBに分解
		for(i=0;i<5;i++) {
			// Each slot takes 9 characters, three 3-digit fields divided by 100, so "100050000"
			// gives R 1.0, G 0.5, B 0.0. A code shorter than 45 characters, or any non-numeric
			// field, throws before any material is touched.
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i*9,3))/100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i*9+3,3))/100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i*9+6,3))/100;
		}

		for(i=0;i<_defaultMaterials.Length;i++)			//すべてのマテリアルリストに対し
		{
			// Branches are tested in order and the first name match wins, so a name containing
			// both "color1" and "TRSP" is treated as color1.
			if(_defaultMaterials[i].name.IndexOf("color1") >= 0) {				//色指定
				//材質を置き換え
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

				_defaultMaterials[i].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(_defaultMaterials[i].name.IndexOf("color2") >= 0) {				//色指定
				//材質を置き換え
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

				_defaultMaterials[i].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(_defaultMaterials[i].name.IndexOf("color3") >= 0) {				//色指定
				//材質を置き換え
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

				_defaultMaterials[i].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(_defaultMaterials[i].name.IndexOf("color4") >= 0) {				//色指定
				//材質を置き換え
				_defaultMaterials[i].SetFloat("_Metallic",0.8f);
				_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

				_defaultMaterials[i].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(_defaultMaterials[i].name.IndexOf("color5") >= 0) {				//色指定
				//材質を置き換え
				_defaultMaterials[i].SetFloat("_Metallic",0.7f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",0f);

				_defaultMaterials[i].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				if(_brighter) {
					// With slot values R 0.5, G 0.2, B 0.0, the emission becomes 0.9, 0.36, 0.0
					// here, or 0.6, 0.24, 0.0 in the dimmer case.
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				}else {
					_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
			}else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0) {				//ボール
				// These materials get a fixed red colour and glow regardless of the colour code.
				_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
				_defaultMaterials[i].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));

			}else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0) {			//透明
				// Switches the material to alpha blending: source-alpha blend factors, no depth
				// writes and only the alpha-blend keyword enabled; it then takes the slot 2
				// colour.
				_defaultMaterials[i].SetFloat("_Mode",2);
				_defaultMaterials[i].SetFloat("_Metallic",0.55f);
				_defaultMaterials[i].SetFloat("_Glossiness",1f);
				_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
				_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

				_defaultMaterials[i].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[i].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[i].SetInt("_ZWrite",0);
				_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");

				_defaultMaterials[i].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}
			// Waits one frame per material, so a long list is spread over several frames;
			// renderers keep their old materials until the loop ends.
			yield return null;
		}
		//マテリアルリストを差し替え
		if(_skining) {
			// The edited array is assigned as a whole, because changes take effect on the renderer
			// only through this assignment.
			_renderer.materials = _defaultMaterials;
		}else {
			_renderer2.materials = _defaultMaterials;
		}

		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2) {
			// Started by name, so a coroutine method called lightEmittion must exist on this
			// component; it runs only for place 1, status number 0, race status below 2 and debug
			// race mode off.
			StartCoroutine("lightEmittion");
		}

		//常時リペイントモードよりタイムプラスで繰り返しリペイント
		if(commonVariables._alwaysRepaintMode) {
			// Runs until the coroutine is stopped or the object is disabled or destroyed, so the
			// flag reset at the end is not reached in this mode.
			for(;;) {
				yield return new WaitForSeconds(1f);

				// Reuses the channel values parsed at the start without reading the colour code
				// again, and updates every material in a single frame with no per-material wait.
				for(i=0;i<_defaultMaterials.Length;i++)			//すべてのマテリアルリストに対し
				{
					if(_defaultMaterials[i].name.IndexOf("color1") >= 0) {				//色指定
						//材質を置き換え
						_defaultMaterials[i].SetFloat("_Metallic",0.55f);
						_defaultMaterials[i].SetFloat("_Glossiness",0.98f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

						_defaultMaterials[i].color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
					}else if(_defaultMaterials[i].name.IndexOf("color2") >= 0) {				//色指定
						//材質を置き換え
						_defaultMaterials[i].SetFloat("_Metallic",0.55f);
						_defaultMaterials[i].SetFloat("_Glossiness",1f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

						_defaultMaterials[i].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
					}else if(_defaultMaterials[i].name.IndexOf("color3") >= 0) {				//色指定
						//材質を置き換え
						_defaultMaterials[i].SetFloat("_Metallic",0.7f);
						_defaultMaterials[i].SetFloat("_Glossiness",0.85f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

						_defaultMaterials[i].color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
					}else if(_defaultMaterials[i].name.IndexOf("color4") >= 0) {				//色指定
						//材質を置き換え
						_defaultMaterials[i].SetFloat("_Metallic",0.8f);
						_defaultMaterials[i].SetFloat("_Glossiness",0.438f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

						_defaultMaterials[i].color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
					}else if(_defaultMaterials[i].name.IndexOf("color5") >= 0) {				//色指定
						//材質を置き換え
						_defaultMaterials[i].SetFloat("_Metallic",0.7f);
						_defaultMaterials[i].SetFloat("_Glossiness",1f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",0f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",0f);

						_defaultMaterials[i].color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
						if(_brighter) {
							_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
						}else {
							_defaultMaterials[i].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
						}
					}else if(_defaultMaterials[i].name.IndexOf("JKR") >= 0) {				//ボール
						_defaultMaterials[i].color = new Color(1f,0.2f,0.2f);
						_defaultMaterials[i].SetColor("_EmissionColor",new Color(1.3f,0.3f,0.3f));

					}else if(_defaultMaterials[i].name.IndexOf("TRSP") >= 0) {			//透明
						_defaultMaterials[i].SetFloat("_Mode",2);
						_defaultMaterials[i].SetFloat("_Metallic",0.55f);
						_defaultMaterials[i].SetFloat("_Glossiness",1f);
						_defaultMaterials[i].SetFloat("_SpecularHighlights",1f);
						_defaultMaterials[i].SetFloat("_GlossyReflections",1f);

						_defaultMaterials[i].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.SrcAlpha);
						_defaultMaterials[i].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
						_defaultMaterials[i].SetInt("_ZWrite",0);
						_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
						_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
						_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");

						_defaultMaterials[i].color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
					}
				}
				//マテリアルリストを差し替え
				if(_skining) {
					_renderer.materials = _defaultMaterials;
				}else {
					_renderer2.materials = _defaultMaterials;
				}
			}
		}else {																		//通常モード
			// Keeps both refresh flags set for one more second before clearing them.
			yield return new WaitForSeconds(1f);
		}

		_status._colorRefreshSw = false;
		_refreshColorOnce = false;
	}

	//タイムコンフィグ
	void TimeConfig() {
		if(config._useOnlineSystem && !_timeIsSet) {
			// When the online setting turns on, the value is lowered so one more frame's delta
			// cannot take it past 1; with delta 0.02 and value 0.99 it becomes 0.98.
			if(_maintimescale + Time.deltaTime > 1) {
				_maintimescale = 1f - Time.deltaTime;
			}
			_timeIsSet = true;
		}else if(!config._useOnlineSystem && _timeIsSet) {
			// When the setting turns off, the value is raised so subtracting one delta cannot go
			// below 0; value 0.01 with delta 0.02 becomes 0.02.
			if(_maintimescale - Time.deltaTime < 0) {
				_maintimescale = Time.deltaTime;
			}
			// Toggling _timeIsSet makes each clamp run only once per change of the online setting.
			_timeIsSet = false;
		}
	}
}
