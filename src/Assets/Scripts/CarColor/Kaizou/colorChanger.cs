/*
 * Recolours a car body's materials from a packed colour-code string held by its machine data, and
 * can also pulse a glow or turn the body semi-transparent. Start begins a coroutine that finds the
 * machineStatus and machineBuildingData owners, caches the renderer's material array and starts a
 * repaint. Update starts a repaint when the status raises _colorRefreshSw, or on a short random
 * timer in always-repaint mode. initColor writes colours into the shared _defaultMaterials array
 * one material per frame, then assigns the array back to the renderer. The fade coroutines reuse
 * the same array and renderer fields.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public partial class colorChanger : MonoBehaviour {
	public bool _skining;
	public GameObject _rootObj;
	private machineStatus _status;
	private machineBuildingData _buildingData;
	private SkinnedMeshRenderer _renderer;
	private MeshRenderer _renderer2;
	private Material[] _defaultMaterials;
	private int _chkMode=0;
	/// <summary>
	/// Only indices 0–4 of these channel arrays are filled by initColor; each value is a 0–1-range
	/// fraction parsed from the colour code.
	/// </summary>
	private float[] _colorCodeR=new float[9];
	private float[] _colorCodeG=new float[9];
	private float[] _colorCodeB=new float[9];
	private string _colorcodeLog;
	private bool _refreshColorOnce;
	private float _refreshTimer;
	public static bool _spLoadmode;
	private float _alwaysRepaintDelay;
	private bool _emitOnce;
	public bool _brighter;

	void Start() {

		if(_rootObj==null) {
			_rootObj=this.gameObject;
		}

		StartCoroutine("getStatusScript");
		// Random first delay so that many painted objects do not all repaint on the same frame.
		_alwaysRepaintDelay=Random.Range(0.4f,0.7f);
	}

	void Update() {
		if(commonVariables._currentPlace<=3) {
			// _refreshColorOnce blocks a second repaint until initColor clears it.
			if(_status!=null && !_refreshColorOnce && _status._colorRefreshSw) {
				_refreshColorOnce=true;
				StartCoroutine("refreshColorNine");
			}
			if(commonVariables._alwaysRepaintMode && _buildingData!=null) {
				_refreshTimer+=Time.deltaTime;
				if(_refreshTimer>_alwaysRepaintDelay) {
					_refreshTimer=0;
					// After each repaint the interval is re-randomised to 0.3–0.5 s, keeping
					// objects out of step.
					_alwaysRepaintDelay=Random.Range(0.3f,0.5f);
					StartCoroutine("refreshColorNine");
				}
			}
		}
	}
	
	IEnumerator getStatusScript() {
		// From place 3 upward the data comes from global variables; otherwise it is found by
		// walking up the hierarchy from _rootObj.
		if(commonVariables._currentPlace>=3) {
			_status=commonVariables._machineStatus;
			_buildingData=commonVariables._buildingData;
		} else if(_rootObj.transform.parent.name=="allUnits") {
			_status=_rootObj.transform.parent.transform.parent.GetComponent<machineStatus>();
			_buildingData=_rootObj.transform.parent.transform.parent.GetComponent<machineBuildingData>();
		} else if(_rootObj.name=="breakObjects") {
			_status=_rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus>();
			_buildingData=_rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineBuildingData>();
		} else {
			_rootObj=_rootObj.transform.parent.gameObject;
			yield return null;
			yield return StartCoroutine("getStatusScript");
		}

		// _skining picks which renderer type is read; every later write-back uses the same flag.
		if(_skining) {
			_renderer=this.GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials=_renderer.materials;
		} else {
			_renderer2=this.GetComponent<MeshRenderer>();
			_defaultMaterials=_renderer2.materials;
		}

		yield return null;
		StartCoroutine("refreshColorNine");
	}


	IEnumerator initColor() {
		// An unchanged colour code skips repainting but still clears both flags, so Update can
		// react to the next refresh request.
		if(_colorcodeLog==_buildingData._colorCode) {
			_refreshColorOnce=false;
			_status._colorRefreshSw=false;
			yield break;
		}

		// The code holds five 9-digit groups, 3 digits per channel divided by 100; for example
		// "100050000" gives R=1.00, G=0.50, B=0.00.
		for(int i=0;i<5;i++) {
			_colorCodeR[i]=float.Parse(_buildingData._colorCode.Substring(i*9,3))/100;
			_colorCodeG[i]=float.Parse(_buildingData._colorCode.Substring((i*9)+3,3))/100;
			_colorCodeB[i]=float.Parse(_buildingData._colorCode.Substring((i*9)+6,3))/100;
		}
		
		// A material is matched by the first of these name fragments it contains, so the order of
		// checks decides ties.
		for(int off=0;off<_defaultMaterials.Length;off++) {
			if(_defaultMaterials[off].name.IndexOf("color1")>=0) {
				_defaultMaterials[off].color=new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			} else if(_defaultMaterials[off].name.IndexOf("color2")>=0) {
				_defaultMaterials[off].color=new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			} else if(_defaultMaterials[off].name.IndexOf("color3")>=0) {
				_defaultMaterials[off].color=new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			} else if(_defaultMaterials[off].name.IndexOf("color4")>=0) {
				_defaultMaterials[off].color=new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			} else if(_defaultMaterials[off].name.IndexOf("color5")>=0) {
				_defaultMaterials[off].color=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// The emission is the slot-5 colour scaled by 1.8 when _brighter is set, else by
				// 1.2.
				if(_brighter) {
					_defaultMaterials[off].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.8f,_colorCodeG[4]*1.8f,_colorCodeB[4]*1.8f));
				} else {
					_defaultMaterials[off].SetColor("_EmissionColor",new Color(_colorCodeR[4]*1.2f,_colorCodeG[4]*1.2f,_colorCodeB[4]*1.2f));
				}
			} else if(_defaultMaterials[off].name.IndexOf("JKR")>=0) {
				_defaultMaterials[off].color=new Color(100,0,0);
				_defaultMaterials[off].SetColor("_EmissionColor",new Color(180,0,0));
			}

			// Yielding per material spreads the work over several frames.
			yield return null;
		}

		if(_skining) {
			_renderer.materials=_defaultMaterials;
		} else {
			_renderer2.materials=_defaultMaterials;
		}

		// The glow pulse runs only at place 1, for machine number 0, outside debug race mode, and
		// while race status is below 2.
		if(commonVariables._currentPlace==1 && _status._myNumber==0 && !config._debugRaceMode && commonVariables._cv_raceStatus<2) {
			StartCoroutine("lightEmittion");
		}

		// In always-repaint mode the flags are left set; otherwise they clear after one second,
		// which limits how often a refresh request can restart painting.
		if(!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce=false;
		}
	}

	IEnumerator lightEmittion() {
		// Guard so the pulse plays at most once per component.
		if(_emitOnce) {
			yield break;
		} else {
			_emitOnce=true;
		}

		int emitIndex=-1;
		// If several materials contain "color5", the last one found is used; with none, nothing
		// happens.
		for(int i=0;i<_defaultMaterials.Length;i++) {
			if(_defaultMaterials[i].name.IndexOf("color5")>=0) {
				emitIndex=i;
			}
		}
		if(emitIndex==-1) {
			yield break;
		}
		Color emitDefaultColor=new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);

		float emitRate=1.2f;
		if(_brighter) {
			emitRate=1.8f;
		}
		Color emitMaxColor=new Color(_colorCodeR[4]*emitRate,_colorCodeG[4]*emitRate,_colorCodeB[4]*emitRate);

		// During race status 1 with the start UI at stage 2 or later, the pulse is delayed 3.3 s.
		if(commonVariables._cv_raceStatus==1) {
			if(commonVariables._raceStartUIstate>=2) {
				yield return new WaitForSeconds(3.3f);
			} else {
				yield return null;
			}
		} else {
			yield return null;
		}
		
		float emit=0;
		Color emitColor=new Color();
		Color emitColorE=new Color();
		// emit rises by 0.7 per second, so the ramp from black to full colour lasts about 1.43 s
		// (roughly 86 frames at 60 fps).
		while(true) {
			emitColor=new Color(emitDefaultColor.r*emit,emitDefaultColor.g*emit,emitDefaultColor.b*emit);
			emitColorE=new Color(emitMaxColor.r*emit,emitMaxColor.g*emit,emitMaxColor.b*emit);
			_defaultMaterials[emitIndex].SetColor("_Color",emitColor);
			_defaultMaterials[emitIndex].SetColor("_EmissionColor",emitColorE);
			if(_skining) {
				_renderer.materials=_defaultMaterials;
			} else {
				_renderer2.materials=_defaultMaterials;
			}
			emit+=Time.deltaTime*0.7f;
			if(emit>=1) break;
			yield return null;
		}

		// After the ramp both colour and emission are set to black and written back.
		_defaultMaterials[emitIndex].SetColor("_EmissionColor",Color.black);
		_defaultMaterials[emitIndex].SetColor("_Color",Color.black);

		if(_skining) {
			_renderer.materials=_defaultMaterials;
		} else {
			_renderer2.materials=_defaultMaterials;
		}

		yield break;
	}


	void hideFromOthers() {
		StartCoroutine("AsyncHideCarBodyFromOthers");
	}
	
	/// <summary>
	/// Does nothing while config._usingDebug is set.
	/// </summary>
	IEnumerator AsyncHideCarBodyFromOthers() {
		if(config._usingDebug) yield break;
		// Re-reads the renderer here rather than relying on getStatusScript having run.
		if(_skining) {
			_renderer=this.GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials=_renderer.materials;
		} else {
			_renderer2=this.GetComponent<MeshRenderer>();
			_defaultMaterials=_renderer2.materials;
		}
		for(int i=0;i<_defaultMaterials.Length;i++) {
			Color rgbaData=_defaultMaterials[i].color;
			_defaultMaterials[i].color=new Color(rgbaData.r,rgbaData.g,rgbaData.b,0.8f);
			// Mode 2 with alpha blending, ZWrite off and these keywords is the Standard shader's
			// fade setup; alpha 0.8 leaves the body partly see-through.
			_defaultMaterials[i].SetFloat("_Mode",2);
			_defaultMaterials[i].SetInt("_SrcBlend", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
			_defaultMaterials[i].SetInt("_DstBlend", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			_defaultMaterials[i].SetInt("_ZWrite", 0);
			_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
			_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
			_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
			yield return null;
		}
		if(_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
	}
	
	
	/// <summary>
	/// Same fade conversion as AsyncHideCarBodyFromOthers, but applied whether or not debug mode is
	/// on.
	/// </summary>
	IEnumerator initFadeColor() {
		if(_skining) {
			_renderer=this.GetComponent<SkinnedMeshRenderer>();
			_defaultMaterials=_renderer.materials;
		} else {
			_renderer2=this.GetComponent<MeshRenderer>();
			_defaultMaterials=_renderer2.materials;
		}
		for(int i=0;i<_defaultMaterials.Length;i++) {
			Color rgbaData=_defaultMaterials[i].color;
			_defaultMaterials[i].color=new Color(rgbaData.r,rgbaData.g,rgbaData.b,0.8f);
			_defaultMaterials[i].SetFloat("_Mode",2);
			_defaultMaterials[i].SetInt("_SrcBlend", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
			_defaultMaterials[i].SetInt("_DstBlend", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			_defaultMaterials[i].SetInt("_ZWrite", 0);
			_defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
			_defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
			_defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
			yield return null;
		}
		if(_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}
	}
	
}
