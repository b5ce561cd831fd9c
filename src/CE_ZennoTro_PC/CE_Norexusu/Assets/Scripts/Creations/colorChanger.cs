/*
 * Paints a built object's materials from a five-color code in _buildingData, then animates parts
 * of the object: lamp materials that blink, and texture offsets that scroll. Every 60 frames,
 * Update checks commonVariables and the code. When commonVariables._nowOnFoot matches this
 * object's _pNum entries under extra conditions, matches a guest ID, or the code no longer equals
 * _colorcodeLog, Update zeroes _delayTime and clears the log. ExclusiveCall turns command 1 into a
 * refleshColor coroutine and defers repeat calls through _reExcuteSw. refleshColor parses the code
 * into _colorCodeR/G/B, edits every material by its name, hands the array to the active renderer
 * and, in one scene state, starts lightEmittion, which reads the same parsed slots.
 * rotatorController runs from OnEnable while commonVariables._alwaysRepaintMode holds, and it
 * shares _pilotLampTimer and _flipColorTimer with lightEmittion.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {


	/// <summary>
	/// Holds the color code string, the lamp and rotator settings, and the item arrays read per
	/// lamp. Both coroutines read it, and some lamp modes write a new _pilotLampSpan back into it.
	/// </summary>
	public PartsNum	_buildingData;
	public PartsNum	_curseAllDataShare;

	/// <summary>
	/// Shared status object. The refreshes clear its _colorRefreshSw, lightEmittion reads _itemTerm
	/// and _fastLoadOnceSw, and rotatorController sets _parsOnOff.
	/// </summary>
	public Status		_status;
	/// <summary>
	/// Materials are recolored in place and then reassigned to the renderer. Lamp and rotator
	/// materials are addressed by index from _pilotLampMNm and _rotatorMNm, so each start index
	/// plus its count must stay within this array.
	/// </summary>
	public Material[]	_defaultMaterials;

	/// <summary>
	/// True sends the edited material array to the skinned _renderer and false sends it to
	/// _renderer2; the refresh coroutines touch only the one this flag selects.
	/// </summary>
	public bool			_skining;
	public SkinnedMeshRenderer	_renderer;
	public Renderer		_renderer2;

	/// <summary>
	/// Frame counter for rotatorController. It resets when that coroutine starts and drives the
	/// back-and-forth column offset of rotator code -2.
	/// </summary>
	private int			_tempTime;

	/// <summary>
	/// Raises the emission multipliers: for example 1.8 instead of 1.2 for a lit slot-4 material,
	/// and 0.9 instead of 0.6 for a half-lit lamp.
	/// </summary>
	public bool			_brighter;

	/// <summary>
	/// Frame counters for Update's two 60-frame polls; each returns to 0 when its check runs.
	/// </summary>
	private int			_periodForCheckColorCode;
	private int			_periodForCheckOnFoot;

	/// <summary>
	/// Per-element texture offsets for rotator materials, sized 99 at initialization, so a
	/// _rotatorAmt above 99 would index past them.
	/// </summary>
	private float[]		_rotatorX;
	private float[]		_rotatorY;
	/// <summary>
	/// Per-lamp phase values: 99 entries seeded with random values from 0 to 100. lightEmittion
	/// writes them per mode and rotator code -2 increments them, so both coroutines share this
	/// array.
	/// </summary>
	private float[]		_pilotLampTimer;
	/// <summary>
	/// Current lamp index in lightEmittion. It is a field, so every lightEmittion started on this
	/// object advances the same index.
	/// </summary>
	private int			_pilotLampStep;
	/// <summary>
	/// Compared with _buildingData._colorCode: when the two are equal, a refresh coroutine ends
	/// without repainting. Update clears this field to let the next refresh through.
	/// </summary>
	public string		_colorcodeLog;
	/// <summary>
	/// Switches lamp mode 3 between per-lamp animation and setting every lamp dim at once.
	/// </summary>
	public bool		_cbLight_onOff;
	/// <summary>
	/// This class only clears this flag, when a refresh finishes or finds the code unchanged.
	/// </summary>
	public bool		_refreshColorOnce;

	/// <summary>
	/// Five parsed color slots, each channel a code number divided by 100. Slot 0 feeds color1 and
	/// METAL, slot 1 color2 and TRSP, slot 2 color3 and LCD, slot 3 color4 and CLTH, and slot 4
	/// color5 and the lamps.
	/// </summary>
	public float[]		_colorCodeR;
	public float[]		_colorCodeG;
	public float[]		_colorCodeB;

	/// <summary>
	/// Flag holding 0 or 1, written both by lamp mode 5 and by rotator code 4.
	/// </summary>
	private float		_flipColorTimer;






	//########## initialize ##################################################


	void Start () 
	{
		colorChanger_initialize ();

	}
	
	/// <summary>
	/// Allocates the arrays that the coroutines index; any refresh has to come after this, because
	/// the parsing loop writes into the color arrays. Each lamp timer starts at a random value from
	/// 0 to 100.
	/// </summary>
	void colorChanger_initialize () 
	{

		_colorCodeR = new float[5];
		_colorCodeG = new float[5];
		_colorCodeB = new float[5];

		_rotatorX = new float[99];
		_rotatorY = new float[99];
		_pilotLampTimer = new float[99];

		for (int i = 0; i<99; i++) {
			_pilotLampTimer [i] = Random.Range (0f, 100f);
		}
	}



	/// <summary>
	/// Runs two 60-frame polls that can reopen a repaint, then replays any ExclusiveCall that was
	/// deferred.
	/// </summary>
	void Update ()
	{
		// The counter climbs to 60 and is handled in that same frame, so the check below runs once
		// every 60 frames. The _nowOnFoot values 99, 98, 997 and 999 skip it.
		if (_periodForCheckOnFoot < 60) {
			_periodForCheckOnFoot ++;
		}
		if (_periodForCheckOnFoot >= 60) {
			_periodForCheckOnFoot = 0;
			if (commonVariables._nowOnFoot != 99 && commonVariables._nowOnFoot != 98 && commonVariables._nowOnFoot != 997 && commonVariables._nowOnFoot != 999) {
				// A match on one of this object's three _pNum entries reopens the repaint only in
				// always-repaint mode or when _terminalLock is 7. A match on a guest ID reopens it
				// without those conditions.
				if (commonVariables._nowOnFoot == _buildingData._pNum [0] || commonVariables._nowOnFoot == _buildingData._pNum [1] || commonVariables._nowOnFoot == _buildingData._pNum [2]) {
					if (commonVariables._alwaysRepaintMode || _buildingData._terminalLock == 7) {
						// A zero delay makes the next command-1 refresh start without waiting; the
						// log is cleared along with it.
						_delayTime = 0f;
						_colorcodeLog = "";
					}
				} else if (commonVariables._nowOnFoot == commonVariables._guestID [0] || commonVariables._nowOnFoot == commonVariables._guestID [1] || commonVariables._nowOnFoot == commonVariables._guestID [2]) {
					_delayTime = 0f;
					_colorcodeLog = "";
				}
			}
		}
		// Every 60 frames, a color code that differs from the log reopens the refresh the same
		// way.
		_periodForCheckColorCode++;
		if (_periodForCheckColorCode >= 60) {
			_periodForCheckColorCode = 0;
			if(_colorcodeLog != _buildingData._colorCode){
				_delayTime = 0f;
				_colorcodeLog = "";
			}
		}


		// Replays a call that ExclusiveCall deferred. The flag is cleared first, so the replay can
		// set it again if it is deferred once more.
		if (_reExcuteSw) {
			_reExcuteSw = false;
			ExclusiveCall(_commandNum);
		
		}
	}


	/// <summary>
	/// Starts the rotator loop on each enable. The loop ends after one frame unless
	/// _alwaysRepaintMode is set.
	/// </summary>
	void OnEnable(){
			StartCoroutine ("rotatorController");
	}


	/// <summary>
	/// Single entry point for commands; only command 1 is handled, and it starts refleshColor with
	/// the current _delayTime. While _exclusiveCallSw is set, the command number is stored and
	/// _reExcuteSw makes Update call again next frame, instead of starting a second coroutine.
	/// </summary>
	void ExclusiveCall( int commandNum){
		_commandNum = commandNum;

		if (_exclusiveCallSw) {
			_reExcuteSw = true;
			return;
		}else{
			_exclusiveCallSw = true;	
		}

		switch (commandNum) {
		case 1:
			StartCoroutine ("refleshColor", _delayTime );
			break;
		}
	}

	/// <summary>
	/// Seconds that refleshColor waits before painting; Update sets it to 0 so the repaint happens
	/// at once.
	/// </summary>
	private float _delayTime;
	private int _commandNum;
	private bool _reExcuteSw;
	private bool _exclusiveCallSw;
	/// <summary>
	/// After the delay, parses the color code, repaints every material within one frame and assigns
	/// the array to the renderer. The lamp coroutine starts only after the parse, because it reads
	/// slot 4 or slot 0 of _colorCodeR/G/B.
	/// </summary>
	IEnumerator refleshColor (float delayTime) 
	{
		
		// The wait uses the value passed in when ExclusiveCall started the coroutine, so later
		// changes to _delayTime don't shorten it.
		yield return new WaitForSeconds(delayTime);


		// An unchanged code ends the refresh early and clears both refresh flags without touching
		// the materials.
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// The code holds five 9-digit groups, each made of three 3-digit channels scaled by 1/100.
		// For example, 100050000 gives R 1.0, G 0.5, B 0.0, and a channel of 150 gives an
		// overbright 1.5. Fewer than 45 characters makes Substring throw, and non-digit text makes
		// float.Parse throw; either way the coroutine ends before any material changes.
		for (int i = 0; i<5; i++) {
			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f; 
		}



		// Each material takes the first branch whose tag appears in its name, tested in this
		// order. IndexOf is a substring test, so a name such as color10 also matches color1.
		for (int i = 0; i<_defaultMaterials.Length; i++) {
			if (_defaultMaterials [i].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.9f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.7f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (_defaultMaterials [i].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (_defaultMaterials [i].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (_defaultMaterials [i].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.438f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (_defaultMaterials [i].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);
				_defaultMaterials [i].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				// The slot-4 material also glows: its emission is the base color times 1.8 when
				// _brighter is set, else times 1.2. A red of 0.5 gives 0.9 or 0.6.
				if (_brighter) {
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}
				
			} else if (_defaultMaterials [i].name.IndexOf ("JKR") >= 0) {
				// JKR materials ignore the code and stay a fixed red with a brighter red emission.
				_defaultMaterials [i].color = new Color (1f, .2f, .2f);
				_defaultMaterials [i].SetColor ("_EmissionColor", new Color (1.3f, .3f, .3f));
			} else if (_defaultMaterials [i].name.IndexOf ("TRSP") >= 0) {
				// Switches the Standard shader to its Transparent mode by hand: alpha blending, no
				// depth writes, the premultiplied-alpha keyword and queue 3000, then a slot-1 tint
				// at alpha 0.7. Setting _Mode alone would not change how the material renders; the
				// blend, ZWrite, keyword and queue settings carry the effect.
				_defaultMaterials [i].SetFloat ("_Mode", 3f);
				_defaultMaterials [i].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials [i].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials [i].SetInt ("_ZWrite", 0);
				_defaultMaterials [i].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials [i].DisableKeyword ("_ALPHABLEND_ON");				
				_defaultMaterials [i].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials [i].renderQueue = 3000;
				_defaultMaterials [i].SetFloat ("_Metallic", 0.6f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1],0.7f));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
			} else if (_defaultMaterials [i].name.IndexOf ("LCD") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				// LCD uses slot 2 darkened to 35 percent (1.0 becomes 0.35), with reflections off.
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [2]*0.35f, _colorCodeG [2]*0.35f, _colorCodeB [2]*0.35f));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);
			} else if (_defaultMaterials [i].name.IndexOf ("CLTH") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.5f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);
				// CLTH takes slot 3 with smoothness, highlights and reflections all off.
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]));
			} else if (_defaultMaterials [i].name.IndexOf ("METAL") >= 0) {
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.8f);
				// METAL keeps a black albedo and puts slot 0 into _SpecColor.
				_defaultMaterials [i].SetColor ("_Color", new Color (0f, 0f, 0f,1f	));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].SetColor ("_SpecColor", new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0],1));
			}
		}


		// Reassigning the edited array gives the renderer the new materials; only the renderer
		// that _skining selects is set here.
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// The lamp animation starts only when _currentPlace is 1, this object's _myNumber is 0,
		// debug race mode is off and _cv_raceStatus is below 2. Each refresh that meets these
		// conditions starts a new lightEmittion.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus<2) {
			StartCoroutine ("lightEmittion");
		}

		// Outside always-repaint mode, the refresh flags clear one second later; in always-repaint
		// mode they keep their values.
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		
		}
		yield break;
	
	}


	/// <summary>
	/// Same flow as refleshColor, but with no delay and a matte color1 (metallic 0.55, smoothness
	/// 0.2).
	/// </summary>
	IEnumerator refleshColorMatte () 
	{
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		for (int i = 0; i<5; i++) {
			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f; 
		}

		for (int i = 0; i<_defaultMaterials.Length; i++) {
			Material mat = _defaultMaterials [i];
			if (mat.name.IndexOf ("color1") >= 0) {
				mat.SetFloat ("_Metallic", 0.55f);
				mat.SetFloat ("_Glossiness", 0.2f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (mat.name.IndexOf ("color2") >= 0) {
				mat.SetFloat ("_Metallic", 0.55f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (mat.name.IndexOf ("color3") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 0.85f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (mat.name.IndexOf ("color4") >= 0) {
				mat.SetFloat ("_Metallic", 0.8f);
				mat.SetFloat ("_Glossiness", 0.438f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (mat.name.IndexOf ("color5") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				float glow = _brighter ? 1.8f : 1.2f;
				mat.SetColor ("_EmissionColor", new Color (_colorCodeR [4] * glow, _colorCodeG [4] * glow, _colorCodeB [4] * glow));
			} else if (mat.name.IndexOf ("JKR") >= 0) {
				mat.color = new Color (1f, .2f, .2f);
				mat.SetColor ("_EmissionColor", new Color (1.3f, .3f, .3f));
			} else if (mat.name.IndexOf ("TRSP") >= 0) {
				mat.SetFloat ("_Mode", 3f);
				mat.SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt ("_ZWrite", 0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.DisableKeyword ("_ALPHABLEND_ON");
				mat.EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat ("_Metallic", 0.6f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1], 0.7f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
			} else if (mat.name.IndexOf ("LCD") >= 0) {
				mat.SetFloat ("_Metallic", 0f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR [2]*0.35f, _colorCodeG [2]*0.35f, _colorCodeB [2]*0.35f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 0f);
			} else if (mat.name.IndexOf ("CLTH") >= 0) {
				mat.SetFloat ("_Metallic", 0.5f);
				mat.SetFloat ("_Glossiness", 0f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]));
			} else if (mat.name.IndexOf ("METAL") >= 0) {
				mat.SetFloat ("_Glossiness", 0.8f);
				mat.SetColor ("_Color", new Color (0f, 0f, 0f, 1f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.SetColor ("_SpecColor", new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0], 1f));
			}
			// Handles one material per frame: an array of 12 materials takes 12 frames before the
			// reassignment below.
			yield return null;
		}

		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus<2) {
			StartCoroutine ("lightEmittion");
		}

		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}


	/// <summary>
	/// Same per-frame flow as the matte variant, except that color1 is nearly fully metallic at
	/// 0.98 with smoothness 0.2.
	/// </summary>
	IEnumerator refleshColorChrome () 
	{
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		for (int i = 0; i<5; i++) {
			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (i * 9, 3)) / 100f;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 3, 3)) / 100f;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (i * 9 + 6, 3)) / 100f; 
		}

		for (int i = 0; i<_defaultMaterials.Length; i++) {
			Material mat = _defaultMaterials [i];
			if (mat.name.IndexOf ("color1") >= 0) {
				mat.SetFloat ("_Metallic", 0.98f);
				mat.SetFloat ("_Glossiness", 0.2f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (mat.name.IndexOf ("color2") >= 0) {
				mat.SetFloat ("_Metallic", 0.55f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (mat.name.IndexOf ("color3") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 0.85f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (mat.name.IndexOf ("color4") >= 0) {
				mat.SetFloat ("_Metallic", 0.8f);
				mat.SetFloat ("_Glossiness", 0.438f);
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (mat.name.IndexOf ("color5") >= 0) {
				mat.SetFloat ("_Metallic", 0.7f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				float glow = _brighter ? 1.8f : 1.2f;
				mat.SetColor ("_EmissionColor", new Color (_colorCodeR [4] * glow, _colorCodeG [4] * glow, _colorCodeB [4] * glow));
			} else if (mat.name.IndexOf ("JKR") >= 0) {
				mat.color = new Color (1f, .2f, .2f);
				mat.SetColor ("_EmissionColor", new Color (1.3f, .3f, .3f));
			} else if (mat.name.IndexOf ("TRSP") >= 0) {
				mat.SetFloat ("_Mode", 3f);
				mat.SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt ("_ZWrite", 0);
				mat.DisableKeyword ("_ALPHATEST_ON");
				mat.DisableKeyword ("_ALPHABLEND_ON");
				mat.EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat ("_Metallic", 0.6f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1], 0.7f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
			} else if (mat.name.IndexOf ("LCD") >= 0) {
				mat.SetFloat ("_Metallic", 0f);
				mat.SetFloat ("_Glossiness", 1f);
				mat.SetColor ("_Color", new Color (_colorCodeR [2]*0.35f, _colorCodeG [2]*0.35f, _colorCodeB [2]*0.35f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 0f);
			} else if (mat.name.IndexOf ("CLTH") >= 0) {
				mat.SetFloat ("_Metallic", 0.5f);
				mat.SetFloat ("_Glossiness", 0f);
				mat.SetFloat ("_SpecularHighlights", 0f);
				mat.SetFloat ("_GlossyReflections", 0f);
				mat.SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]));
			} else if (mat.name.IndexOf ("METAL") >= 0) {
				mat.SetFloat ("_Glossiness", 0.8f);
				mat.SetColor ("_Color", new Color (0f, 0f, 0f, 1f));
				mat.SetFloat ("_SpecularHighlights", 1f);
				mat.SetFloat ("_GlossyReflections", 1f);
				mat.SetColor ("_SpecColor", new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0], 1f));
			}
			yield return null;
		}

		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus<2) {
			StartCoroutine ("lightEmittion");
		}

		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}





	/// <summary>
	/// Drives _pilotLampAmt lamp materials, starting at _pilotLampMNm, according to _pilotLampCode;
	/// every mode needs _itemTerm 5 and more than one lamp. Modes 5 and 7 loop while the object
	/// stays at place 1 with _myNumber 0; the others visit one lamp per frame and then reassign the
	/// materials once. Lit lamps mostly use slot 4 with emission 1.8 or 1.2; dim ones use half
	/// color and weaker emission.
	/// </summary>
	IEnumerator lightEmittion () 
	{
		// When _cv_cameraOnMark is 2, the start is pushed back one frame; the lamp work still
		// follows.
		if(commonVariables._cv_cameraOnMark == 2){
			yield return null;
			}

			if (_status._itemTerm == 5) {
				if(_buildingData._pilotLampAmt >1){
					if(_buildingData._pilotLampCode == 1){
						if(_buildingData._terminalLock == 0){
							_pilotLampStep = 0;
							for(int i = 0; i<_buildingData._pilotLampAmt;i++){
						// Lamp i is offset by half a span and wrapped to span × count, so
						// timer/span falls in [0, count). Example: count 4, span 0.5 and Time.time
						// 10 give 2, 2.5, 3 and 3.5; only the last is above 3, so only that lamp
						// is dimmed.
						_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan*0.5f))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
							}
							while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
				yield return null;
						// On _fastLoadOnceSw, the phases are rebuilt with a new span from 0.45 to
						// 0.55 drawn for each lamp; the last draw stays in
						// _buildingData._pilotLampSpan.
						if (_status._fastLoadOnceSw) {
									for(int i = 0; i<_buildingData._pilotLampAmt;i++){
									_buildingData._pilotLampSpan =Random.Range(0.45f,0.55f); 
									_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan*0.5f))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
							}
				}

					// A lamp in the last slice of the cycle (timer/span above count − 1) gets half
					// color and emission 0.9 or 0.6; the rest are fully lit.
					float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
					if( tmp > (_buildingData._pilotLampAmt-1)){
					_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);

						if (_brighter) {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.9f, _colorCodeG [4] * 0.9f, _colorCodeB [4] * 0.9f	));
						} else {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.6f, _colorCodeG [4] * 0.6f, _colorCodeB [4] * 0.6f));
						}	
					}else{
						_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
						if (_brighter) {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
						} else {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
						}	
					}
					_pilotLampStep++;
				}
							// The materials reach the renderer once, after every lamp has been
							// visited.
							if (_skining) {
								_renderer.materials = _defaultMaterials;
							} else {
								_renderer2.materials = _defaultMaterials;
							}
						}
					}

				// Mode 2 gives every lamp the same phase, Time.time × span, and lights a lamp only
				// while timer/span is at most 0.2.
				if(_buildingData._pilotLampCode == 2){
							if(_buildingData._terminalLock == 0){
							_pilotLampStep = 0;
							for(int i = 0; i<_buildingData._pilotLampAmt;i++){
								_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan);
							}
							while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
									 yield return null;
									if (_status._fastLoadOnceSw) {
											for(int i = 0; i<_buildingData._pilotLampAmt;i++){
											_buildingData._pilotLampSpan =Random.Range(0.45f,0.55f); 
											_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan);
									}
										}


									float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
									if( tmp > 0.2f){
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
										if (_brighter) {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.9f, _colorCodeG [4] * 0.9f, _colorCodeB [4] * 0.9f));
										} else {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.6f, _colorCodeG [4] * 0.6f, _colorCodeB [4] * 0.6f));
										}	
									}else{
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
										if (_brighter) {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
										} else {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
										}	
									}
									_pilotLampStep++;
								}

								if (_skining) {
									_renderer.materials = _defaultMaterials;
								} else {
									_renderer2.materials = _defaultMaterials;
								}
							}
						}

			// Mode 3 has no _terminalLock check. Lamps whose _itemCode entry is positive are fully
			// lit with slot 0. The others follow their timers, which are rebuilt here only on
			// _fastLoadOnceSw; otherwise the values already in the array are used.
			if(_buildingData._pilotLampCode == 3){
				_pilotLampStep = 0;
					if(_cbLight_onOff){
						while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
							yield return null;
							if (_status._fastLoadOnceSw) {
								for(int i = 0; i<_buildingData._pilotLampAmt;i++){
									_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
								}
							}

							// _itemCode needs at least _pilotLampAmt + 5 entries, because lamp k
							// reads index k + 5.
							if(_buildingData._itemCode [_pilotLampStep +5] > 0){
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
								if (_brighter) {
									_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [0] * 1.8f, _colorCodeG [0] * 1.8f, _colorCodeB [0] * 1.8f));
								} else {
									_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [0] * 1.2f, _colorCodeG [0] * 1.2f, _colorCodeB [0] * 1.2f));
								}	
							}else{
								float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
								if( tmp > (_buildingData._pilotLampAmt-1)){
									_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
									_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
								}else{
									_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
									if (_brighter) {
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
									} else {
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
									}	
								}
							}
							_pilotLampStep++;
							if (_skining) {
								_renderer.materials = _defaultMaterials;
							} else {
								_renderer2.materials = _defaultMaterials;
							}
						}
					}else{
						// With _cbLight_onOff off, all lamps are set dim within a single frame.
						for(_pilotLampStep = 0; _pilotLampStep < _buildingData._pilotLampAmt;_pilotLampStep++){
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
						}
					}
				}



			// Mode 4 spaces phases a full span apart, so timer/span is (Time.time + i) wrapped to
			// count. Example: count 3 at Time.time 1.2 gives 1.2, 2.2 and 0.2, which dims lamp 1.
			// Lamps with a positive _itemCode entry stay fully lit with slot 4.
			if(_buildingData._pilotLampCode == 4){
							if(_buildingData._terminalLock == 0){
								_pilotLampStep = 0;
							for(int i = 0; i<_buildingData._pilotLampAmt;i++){
								_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
							}
							while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
									 yield return null;
									if (_status._fastLoadOnceSw) {
											for(int i = 0; i<_buildingData._pilotLampAmt;i++){
										_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
									}
										}

									if(_buildingData._itemCode [_pilotLampStep +5] > 0){
													_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
													if (_brighter) {
														_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
														} else {
														_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
												}	
											}else{
												float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
													if( tmp > (_buildingData._pilotLampAmt-1)){
														_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
														_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
													}else{
														_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
														if (_brighter) {
															_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
														} else {
															_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
														}	
													}
												}
												_pilotLampStep++;
											if (_skining) {
												_renderer.materials = _defaultMaterials;
											} else {
												_renderer2.materials = _defaultMaterials;
											}
										}
									}
								}






							// Mode 5 repaints every lamp each frame while place 1 and _myNumber 0
							// hold. Even and odd lamps alternate, and lamps with a positive
							// _itemCode entry stay lit.
							if(_buildingData._pilotLampCode == 5){
							if(_buildingData._terminalLock == 0){
							_pilotLampStep = 0;
							_flipColorTimer = 0;

							while (commonVariables._currentPlace == 1 && _status._myNumber == 0) {
								 yield return null;


								_pilotLampStep = 0;
								// A rounded even second sets the flag to 1, which dims even-index
								// lamps and lights odd ones. Example: Time.time 3.6 rounds to 4,
								// so lamps 0 and 2 are dim and lamps 1 and 3 are lit; odd seconds
								// swap them.
								if(Mathf.Round(Time.time) % 2 == 0){
									_flipColorTimer = 1;
								}else{
									_flipColorTimer = 0;
								}
								for(int i = 0; i<(_buildingData._pilotLampAmt);i = i + 2){
									_pilotLampTimer [i] = _flipColorTimer;
								}
								for(int i = 1; i<(_buildingData._pilotLampAmt);i = i + 2){
									_pilotLampTimer [i] = 1-_flipColorTimer;
								}


								for(_pilotLampStep = 0;_pilotLampStep<_buildingData._pilotLampAmt; _pilotLampStep++){

									if(_buildingData._itemCode [_pilotLampStep +5] > 0){
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
										if (_brighter) {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
										} else {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
										}	
									}else{
										float tmp = _pilotLampTimer [_pilotLampStep];
										if( tmp > (0)){
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
										}else{
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
											if (_brighter) {
												_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
											} else {
												_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
											}	
										}
									}

								}
								if (_skining) {
									_renderer.materials = _defaultMaterials;
								} else {
									_renderer2.materials = _defaultMaterials;
								}
							}//whileEnd
						}

					}



					// Modes 6, 9 and 10 use mode 4's phases. A lamp above count − 1 is dim;
					// otherwise modes 6 and 10 light it fully, while mode 9 uses half color with
					// emission 0.9 or 0.6.
					if(_buildingData._pilotLampCode == 6 || _buildingData._pilotLampCode == 9 || _buildingData._pilotLampCode == 10){
							if(_buildingData._terminalLock == 0){
							_pilotLampStep = 0;
							for(int i = 0; i<_buildingData._pilotLampAmt;i++){
								_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
							}
							while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
									 yield return null;
									if (_status._fastLoadOnceSw) {
											for(int i = 0; i<_buildingData._pilotLampAmt;i++){
										_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
									}
										}


									float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
									if( tmp > (_buildingData._pilotLampAmt-1)){
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
										_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
									}else{
										if (_buildingData._pilotLampCode == 6 || _buildingData._pilotLampCode == 10) {
											_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
											if (_brighter) {
												_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
											} else {
												_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
											}	
										}else{
											_defaultMaterials [_buildingData._pilotLampMNm + _pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
											if (_brighter) {
												_defaultMaterials [_buildingData._pilotLampMNm + _pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.9f, _colorCodeG [4] * 0.9f, _colorCodeB [4] * 0.9f));
											} else {
												_defaultMaterials [_buildingData._pilotLampMNm + _pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.6f, _colorCodeG [4] * 0.6f, _colorCodeB [4] * 0.6f));
											}	
										}
									}
									_pilotLampStep++;
								}
							if (_skining) {
								_renderer.materials = _defaultMaterials;
							} else {
								_renderer2.materials = _defaultMaterials;
							}
						}

					}

			// Mode 7 seeds the phases with the existing span, then loops each frame while place 1
			// and _myNumber 0 hold. _pilotLampStep stays 0 in this loop, so only the material at
			// _pilotLampMNm changes. It is lit while timer/span is at most 0.1, tinted R×2.2,
			// G×1.1, B×0.4; a slot-4 gray of 0.5 gives 1.1, 0.55, 0.2.
			if(_buildingData._pilotLampCode == 7){
			if(_buildingData._terminalLock == 0){
				_pilotLampStep = 0;
				for(int i = 0; i<_buildingData._pilotLampAmt;i++){
					_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan);
				}
				// Writing 0.08 into _buildingData changes the span that any later lamp run on this
				// data will read.
				_buildingData._pilotLampSpan = 0.08f;
				while (commonVariables._currentPlace == 1 && _status._myNumber == 0) {
					yield return null;
					if (_status._fastLoadOnceSw) {
						for(int i = 0; i<_buildingData._pilotLampAmt;i++){
							_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan);
						}
					}

					float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
					if( tmp > 0.1f){
						_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
						_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.2f, _colorCodeG [4] * 0.2f, _colorCodeB [4] * 0.2f));
					}else{
						_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*2.2f, _colorCodeG [4]*1.1f, _colorCodeB [4]*0.4f);
						if (_brighter) {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f*2.2f, _colorCodeG [4] * 1.8f*1.1f, _colorCodeB [4] * 1.8f*0.4f));
						} else {
							_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f*2.2f, _colorCodeG [4] * 1.2f*1.1f, _colorCodeB [4] * 1.2f*0.4f));
						}	
					}

					if (_skining) {
						_renderer.materials = _defaultMaterials;
					} else {
						_renderer2.materials = _defaultMaterials;
					}

				};//whileEnd
			}
						

					}

			// Mode 8 starts from mode 4's full-span phases. On _fastLoadOnceSw it draws a new span
			// from 0.25 to 0.35 for each lamp and switches to half-span spacing. Lamps keep the
			// tinted R×2.5, G×1.2, B×0.4 base in both states; dim ones get emission 0.9 or 0.6,
			// lit ones 1.8 or 1.2.
			if(_buildingData._pilotLampCode == 8){
				if(_buildingData._terminalLock == 0){
					_pilotLampStep = 0;
				for(int i = 0; i<_buildingData._pilotLampAmt;i++){
					_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan))) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
				}

				while (_pilotLampStep <= _buildingData._pilotLampAmt-1) {
						 yield return null;
						if (_status._fastLoadOnceSw) {
								for(int i = 0; i<_buildingData._pilotLampAmt;i++){
							_buildingData._pilotLampSpan =Random.Range(0.25f,0.35f); 
							_pilotLampTimer [i] = (Time.time * _buildingData._pilotLampSpan + (i*(_buildingData._pilotLampSpan) * 0.5f)) %(_buildingData._pilotLampSpan*(_buildingData._pilotLampAmt));
						}
							}


						float tmp = _pilotLampTimer [_pilotLampStep]/_buildingData._pilotLampSpan;
						if( tmp > (_buildingData._pilotLampAmt-1)){
							if (_buildingData._pilotLampCode == 6 || _buildingData._pilotLampCode == 10) {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color = new Color (_colorCodeR [4]*0.5f, _colorCodeG [4]*0.5f, _colorCodeB [4]*0.5f);
							} else {
								_defaultMaterials [_buildingData._pilotLampMNm + _pilotLampStep].color = new Color (_colorCodeR [4]*2.5f, _colorCodeG [4]*1.2f, _colorCodeB [4]*0.4f);
							};
							if (_brighter) {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.9f		, _colorCodeG [4] * 0.9f, _colorCodeB [4] * 0.9f));
							} else {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 0.6f, _colorCodeG [4] * 0.6f, _colorCodeB [4] * 0.6f));
							}	
						}else{
							if (_buildingData._pilotLampCode == 6 || _buildingData._pilotLampCode == 10) {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color =  new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
							} else {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].color =  new Color (_colorCodeR [4]*2.5f, _colorCodeG [4]*1.2f, _colorCodeB [4]*0.4f);
							};
							if (_brighter) {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
							} else {
								_defaultMaterials [_buildingData._pilotLampMNm+_pilotLampStep].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
							}	
						}
						_pilotLampStep++;
					}
					if (_skining) {
						_renderer.materials = _defaultMaterials;
					} else {
						_renderer2.materials = _defaultMaterials;
					}
				}
			}
		}
	}
	}







	/// <summary>
	/// Waits one frame and ends without changing anything.
	/// </summary>
	IEnumerator dendenMushiEye () 
	{
		yield return null;
	}

	/// <summary>
	/// Per-frame loop that writes mainTextureOffset for _rotatorAmt materials, starting at
	/// _rotatorMNm, according to _rotatorCode. It stops on the first frame where _alwaysRepaintMode
	/// is off. After each element it reassigns the array to the selected renderer, and also to
	/// _renderer2 whenever that is set, so with _skining both renderers can receive it.
	/// </summary>
	IEnumerator rotatorController () 
	{
		_tempTime = 0;
		while (true) {
			yield return null; 
			if (!commonVariables._alwaysRepaintMode) {
				yield break;
			}
			// _parsOnOff is set true on every running frame; only the code -1 path outside term 5
			// sets it false.
			_status._parsOnOff = true;
			_tempTime++;
			if (_status._itemTerm == 5) {
				if (_buildingData._rotatorCode == 1) {
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
						
						// Code 1 scrolls the vertical offset by 0.15 per frame, adding to the
						// stored value.
						_rotatorY [i] += 0.15f;				
						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
				}
				if (_buildingData._rotatorCode == 2 || _buildingData._rotatorCode == 3) {
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
						_rotatorY [i] += 0.15f;
						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
				
			
				}
				if (_buildingData._rotatorCode == -2) {

					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
					
						float l;
						bool flipSw;

						// _tempTime / 50, wrapped to 1, is folded at 0.5 into a triangle wave, so
						// l rises from 0 to 0.5 and back every 50 frames. Frame 35 gives 0.7,
						// which folds to 0.3.
						l = _tempTime / 50f % 1f;
						if (l > 0.5f) {
							flipSw = true;
						} else {
							flipSw = false;
						}
						l = flipSw ? 1 - l : l;
					
						// Also counts up this element's entry in the lamp timer array that
						// lightEmittion uses.
						_pilotLampTimer [i]++;
						// n is rounded from a value in [0, 4), so it can reach 4, which wraps to
						// the 0 case: 3.6 rounds to 4 and picks row 0.25. X gives element i a
						// quarter step plus the l offset.
						float n = Mathf.Round ( (Time.time * 150 + (i*70)+(i/_buildingData._rotatorAmt)*4) % 4f % 4f);
						_rotatorX [i] = ((i + l) % 4) / 4f;
						if (n % 4 == 0) {
							_rotatorY [i] = 0.25f + (i / _buildingData._rotatorAmt) / 8f;
						} else if (n % 4 == 1) {
							_rotatorY [i] = 0.5f + (i / _buildingData._rotatorAmt) / 8f;
						} else if (n % 4 == 2) {
							_rotatorY [i] = 0.75f + (i / _buildingData._rotatorAmt) / 8f;
						} else {
							_rotatorY [i] = 1f + (i / _buildingData._rotatorAmt) / 8f;						
						}
										

						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}


				}
				if (_buildingData._rotatorCode == -1) {

					for (int i = 0; i < _buildingData._rotatorAmt; i++) {

						// Code -1 scrolls X continuously through eight eighths every 8/30 second
						// and steps Y through 0.75, 0.5, 0.25 and 0 every 1/30 second. Example:
						// Time.time 1.0 gives 30, so X is 6/8 = 0.75 and 30 % 4 = 2 gives Y 0.25.
						_rotatorX [i] = (Time.time * 30) % 8 / 8f;
						_rotatorY [i] = (Time.time * 30) % 4;

						if (_rotatorY [i] < 1) {
							_rotatorY [i] = 0.75f;	
						}else if (_rotatorY [i] < 2) {
							_rotatorY [i] = 0.5f;	
						}else if (_rotatorY [i] < 3) {
							_rotatorY [i] = 0.25f;	
						}else {
							_rotatorY [i] = 0;	
						}
						_rotatorY [i] += 1/ _buildingData._rotatorAmt;

						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}


				}
				if (_buildingData._rotatorCode == 6) {
				
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
						_rotatorY [i] += 0.1f;
						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
			

				}

				if (_buildingData._rotatorCode == 5) {

					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
					

						// Code 5 picks the row from this element's _itemData value as (value + 1)
						// / 10.
						_rotatorY [i] = (_buildingData._itemData [i] + 1) / 10;
					

					
						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}

				}
		
				if (_buildingData._rotatorCode == 4) {
					// Code 4 toggles the shared flag on frames where Time.time × 6, wrapped to 15,
					// is below 0.1: a window of about 1/60 second that recurs every 2.5 seconds.
					// Flag 0 selects X 0.5 and flag 1 selects X 0.
					if ((Time.time * 6f) % 15 < 0.1f) {
						_flipColorTimer = 1f - _flipColorTimer;
					}
		


					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
					
						if (_flipColorTimer == 0) {
							_rotatorX [i] =  0.5f;
						} else {
							_rotatorX [i] = 0f;
						}

				


						// Y comes from slot 4. A red below 0.5 adds red × 0.25; otherwise the base
						// is 0.125 plus (red − 0.5) × 0.25. Green adds green × 0.5. Red 0.3 with
						// green 0.5 gives 0.325; red 0.8 with green 0 gives 0.2.
						if (_colorCodeR [4] < 0.5) {
							_rotatorY [i] = 0 + _colorCodeR [4] * 2 / 8 + _colorCodeG [4] * 2 / 4;

						} else {
							_rotatorY [i] = 0.125f + (_colorCodeR [4] - 0.5f) * 2 / 8 + _colorCodeG [4] * 2 / 4;
						}



						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}


				}

				// This block runs after the code 2/3 block, so code 3 advances by 0.15 + 0.1 =
				// 0.25 per frame.
				if (_buildingData._rotatorCode == 3) {

					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
					
						_rotatorY [i] += 0.1f;
						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
				}
				if (_buildingData._rotatorCode == 7) {
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {
					
						// Both branches then override the first value with 2 − (Time.time/30 +
						// (_bType − 1) × 0.05 + (10 − _bLevel) × 0.005) % 2 + 0.005 × count, a
						// slow downward scroll over 60 seconds. Time.time 15, _bType 1, _bLevel 10
						// and 2 elements give 1.51.
						_rotatorY [i] = 1f-Time.time % 1;
						if (config._gamePlayStyle == 1) {
							_rotatorY [i] = 2f-(Time.time/30 + (_buildingData._bType-1)*0.05f+(10-_buildingData._bLevel)*0.005f) % 2 + (0.005f * _buildingData._rotatorAmt);


						} else {
							_rotatorY [i] = 2f - (Time.time/30 + (_buildingData._bType-1)*0.05f+(10-_buildingData._bLevel)*0.005f) % 2 + (0.005f * _buildingData._rotatorAmt);


						}



						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
				}
				if (_buildingData._rotatorCode == 8) {
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {

						// Code 8 maps _itemData[0] to a row of 4 − value, with 4 folded to 0: a
						// value of 0 gives 0 and a value of 1 gives 3.
						_rotatorY [i] = (4- _buildingData._itemData [0]);
						if (_rotatorY [i] == 4) {
							_rotatorY [i] = 0;
						}

					

						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						if (_renderer2 != null) {
							_renderer2.materials = _defaultMaterials;
						}
					}
				}
			}else{
				// Outside term 5 only code -1 acts: it holds a fixed offset of (0, 0.375) and sets
				// _parsOnOff back to false.
				if (_buildingData._rotatorCode == -1) {
					for (int i = 0; i < _buildingData._rotatorAmt; i++) {

						_rotatorX [i] =  (0f/8f);
						_rotatorY [i] =  (2f / 8f) + (1f / 8f);

						_defaultMaterials [_buildingData._rotatorMNm + i].mainTextureOffset = new Vector2 (_rotatorX [i], _rotatorY [i]);
						if (_skining) {
							_renderer.materials = _defaultMaterials;
						} else {
							_renderer2.materials = _defaultMaterials;
						}
						_status._parsOnOff = false;
					}
				}
			}
		}
	}

}
