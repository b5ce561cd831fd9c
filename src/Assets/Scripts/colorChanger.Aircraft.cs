/*
 * Repaints one aircraft's body materials from a colour code string held in that aircraft's
 * building data. Start finds the shared GameController and resolves this aircraft's index, its
 * building data, its body renderer and its light renderer, then caches the skinned mesh's
 * materials. Each refresh coroutine parses the code into five RGB slots and restyles the cached
 * materials one per frame, matching substrings of their names. It then assigns the array back to a
 * renderer and clears the shared refresh flags on statusTable. The three refresh variants differ
 * only in how they set translucent parts and whether they touch LCD materials; resetMaterial
 * reapplies the last parsed colours without parsing and without touching the flags.
 */
using UnityEngine;
using System.Collections;
public class colorChanger : MonoBehaviour {
	[SerializeField]
	GameObject _gameController;
	/// <summary>
	/// Resolved in Start from the GameController object; its _myAircraft list is indexed by _myId.
	/// </summary>
	GameController _controller;
	[SerializeField]
	statusTable _status;

	[SerializeField]
	int _myId;
	[SerializeField]
	GameObject _myAircraft;
	aircraftController _aircraftController;
	/// <summary>
	/// Holds _colorCode, the string every refresh routine parses.
	/// </summary>
	buildingData _buildingData;
	[SerializeField]
	GameObject _body;
	/// <summary>
	/// Red channel for each of the five slots, filled by the refresh routines; this inspector-set
	/// array must hold at least five entries or parsing throws IndexOutOfRangeException, and
	/// resetMaterial reuses whatever the last parse left here.
	/// </summary>
	[SerializeField]
	float[] _colorCodeR;
	[SerializeField]
	float[] _colorCodeG;
	[SerializeField]
	float[] _colorCodeB;
	[SerializeField]
	Material[] _defaultMaterials;
	[SerializeField]
	bool _skining;
	[SerializeField]
	bool _brighter;
	[SerializeField]
	bool _refreshColorOnce = true;
	[SerializeField]
	string _colorcodeLog;
	/// <summary>
	/// First Renderer found under the body; it receives the material array when _skining is true.
	/// </summary>
	GameObject _renderer;
	/// <summary>
	/// The Light_Renderer child of the aircraft; it receives the material array when _skining is
	/// false.
	/// </summary>
	GameObject _renderer2;
	[SerializeField]
	GameObject _myMarker;

	void Start () {
		// If no object named GameController exists, the GetComponent call on the next line throws
		// NullReferenceException.
		_gameController = GameObject.Find ("GameController");
		_controller = _gameController.GetComponent<GameController> ();
		_status = _gameController.GetComponent<statusTable> ();
		// Requires an aircraftController on this same object; its number then picks the aircraft
		// from the controller's list.
		_myId = this.GetComponent<aircraftController>()._myNumber;
		_myAircraft = _controller._myAircraft [_myId];
		_aircraftController = _myAircraft.GetComponent < aircraftController > ();
		_buildingData = _gameController.GetComponent<statusTable>()._buildingData [_myId];
		// Looks up the body child by the name held in config; a missing child makes the
		// .gameObject access throw.
		_body = _myAircraft.transform.FindChild (config._cName_AircraftBody).gameObject;
		_renderer = _body.GetComponentInChildren<Renderer> ().gameObject;
		_renderer2 = _myAircraft.transform.FindChild ("Light_Renderer").gameObject;

		// Forced true here, so the refresh routines write to _renderer unless something later
		// changes this field.
		_skining = true;
		// Renderer.materials returns per-renderer material instances, so the edits below recolour
		// only this aircraft and leave the shared material assets unchanged.
		_defaultMaterials = ((SkinnedMeshRenderer)_body.GetComponentInChildren<SkinnedMeshRenderer>()).materials;
	}

	/// <summary>
	/// Full repaint: parses the code, styles every recognised material, assigns the array, may
	/// start the light effect, and clears the flags after one second unless always-repaint mode is
	/// on.
	/// </summary>
	IEnumerator refreshColor() {
		// When the code is unchanged, both flags are cleared just as after a completed repaint,
		// but with no one-second wait.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// The code is read as five 9-character groups, each holding three digits per channel
		// divided by 100; a group "100050000" gives R 1.00, G 0.50, B 0.00. A code shorter than 45
		// characters throws ArgumentOutOfRangeException, non-digits throw FormatException, and
		// nothing clamps values, so up to 9.99 can reach Color.
		for (int i = 0; i < 5; i++) {
			_colorCodeR [i] = float.Parse(_buildingData._colorCode.Substring (i*9    ,3)) / 100;
			_colorCodeG [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 3,3)) / 100;
			_colorCodeB [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 6,3)) / 100;
		}
		int i2 = 0;
		while (i2 < _defaultMaterials.Length){
			// Branches are tested in order and only the first match applies, so a name containing
			// both color2 and TRSP gets only the color2 settings.
			if(_defaultMaterials [i2].name.IndexOf ("color1") >=0){
				_defaultMaterials [i2].SetFloat("_Metallic",0.55f);
				_defaultMaterials [i2].SetFloat("_Glossiness",0.98f);
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 1.0f);
				// Slot 1 (index 0) becomes the albedo; the four plain colour branches differ only
				// in their metallic, glossiness and index values.
				_defaultMaterials [i2].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (_defaultMaterials [i2].name.IndexOf ("color2") >=0){
				_defaultMaterials [i2].SetFloat("_Metallic",0.55f);
				_defaultMaterials [i2].SetFloat("_Glossiness",1.0f);
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 1.0f);
				_defaultMaterials [i2].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if(_defaultMaterials [i2].name.IndexOf ("color3") >=0){
				_defaultMaterials [i2].SetFloat("_Metallic",0.7f);
				_defaultMaterials [i2].SetFloat("_Glossiness",0.85f);
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 1.0f);
				_defaultMaterials [i2].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if(_defaultMaterials [i2].name.IndexOf ("color4") >=0){
				_defaultMaterials [i2].SetFloat("_Metallic",0.8f);
				_defaultMaterials [i2].SetFloat("_Glossiness",0.438f);
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 1.0f);
				_defaultMaterials [i2].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if(_defaultMaterials [i2].name.IndexOf ("color5") >=0){
				_defaultMaterials [i2].SetFloat("_Metallic",0.7f);
				_defaultMaterials [i2].SetFloat("_Glossiness",1.0f);
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 0.0f);
				_defaultMaterials [i2].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				// Emission is the slot 5 colour scaled up; for example, red 0.5 becomes 0.9 with
				// _brighter set or 0.6 without.
				if(_brighter)_defaultMaterials [i2].SetColor("_EmissionColor", new Color (_colorCodeR[4] *1.8f, _colorCodeG[4] *1.8f, _colorCodeB[4] *1.8f));
				else _defaultMaterials [i2].SetColor("_EmissionColor", new Color (_colorCodeR[4] *1.2f, _colorCodeG[4] *1.2f, _colorCodeB[4] *1.2f));
			} else if(_defaultMaterials [i2].name.IndexOf ("JKR") >=0){
				// Fixed red albedo with an emission above 1, independent of the colour code.
				_defaultMaterials [i2].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials [i2].SetColor("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			} else if(_defaultMaterials [i2].name.IndexOf ("TRSP") >=0){
				// Switches the material to premultiplied-alpha blending with no depth writes and
				// moves it to render queue 3000, the transparent queue, so it draws after opaque
				// geometry; it uses slot 2's colour at alpha 0.7.
				_defaultMaterials [i2].SetFloat("_Mode", 3);
				_defaultMaterials [i2].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials [i2].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials [i2].SetInt("_ZWrite", 0);
				_defaultMaterials [i2].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials [i2].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials [i2].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials [i2].renderQueue = 3000;
				_defaultMaterials [i2].SetFloat("_Metallic",0.6f);
				_defaultMaterials [i2].SetFloat("_Glossiness",1.0f);
				_defaultMaterials [i2].SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.7f));
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 1.0f);
			} else if(_defaultMaterials [i2].name.IndexOf ("LCD") >=0){
				// LCD materials become white and fully metallic with glossy reflections off; the
				// colour code is not used.
				_defaultMaterials [i2].SetFloat("_Metallic",1.0f);
				_defaultMaterials [i2].SetFloat("_Glossiness",1.0f);
				_defaultMaterials [i2].SetColor("_Color",new Color(1f,1f,1f));
				_defaultMaterials [i2].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials [i2].SetFloat("_GlossyReflections", 0.0f);
			}
			// Yields after each material, so restyling a body with N materials spans N frames; the
			// index advances only after the yield.
			yield return null;
			i2 ++;
		}
		// The array is assigned only after every material is styled, and _skining decides which
		// renderer receives it.
		if (_skining) {
			_renderer.GetComponent<Renderer>().materials = _defaultMaterials;
		} else {
			_renderer2.GetComponent<Renderer>().materials = _defaultMaterials;
		}
		// Starts lightEmittion by name only when current place is 1, the status number is 0, debug
		// race mode is off and race status is below 2.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2) {
			StartCoroutine("lightEmittion");
		}
		// In always-repaint mode both flags stay set; otherwise they are cleared one second after
		// the assignment.
		if (!commonVariables._alwaysRepaintMode) {
            yield return new WaitForSeconds(1f);
            _status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
		yield break;
	}

	/// <summary>
	/// Same flow as refreshColor, but translucent parts become more transparent and less metallic,
	/// and LCD materials are left as they are.
	/// </summary>
	IEnumerator refreshColorTranslucent() {
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for (int i = 0; i < 5; i++) {
			_colorCodeR [i] = float.Parse(_buildingData._colorCode.Substring (i*9    ,3)) / 100;
			_colorCodeG [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 3,3)) / 100;
			_colorCodeB [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 6,3)) / 100;
		}
		for (int i2 = 0; i2 < _defaultMaterials.Length; i2++) {
			Material mat = _defaultMaterials [i2];
			string matName = mat.name;
			if(matName.IndexOf ("color1") >=0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if(matName.IndexOf ("color2") >=0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if(matName.IndexOf ("color3") >=0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if(matName.IndexOf ("color4") >=0){
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if(matName.IndexOf ("color5") >=0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",0.0f);
				mat.SetFloat("_GlossyReflections", 0.0f);
				mat.color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				// Same 1.8 or 1.2 emission scale as in refreshColor.
				float glow = _brighter ? 1.8f : 1.2f;
				mat.SetColor("_EmissionColor", new Color (_colorCodeR[4] *glow, _colorCodeG[4] *glow, _colorCodeB[4] *glow));
			} else if(matName.IndexOf ("JKR") >=0){
				mat.color = new Color (1f, 0.2f, 0.2f);
				mat.SetColor("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			} else if(matName.IndexOf ("TRSP") >=0){
				mat.SetFloat("_Mode", 3);
				mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt("_ZWrite", 0);
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.DisableKeyword("_ALPHABLEND_ON");
				mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat("_Metallic",0.3f);
				mat.SetFloat("_Glossiness",1.0f);
				// Alpha 0.3 and metallic 0.3 here, against 0.7 and 0.6 in refreshColor.
				mat.SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.3f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
			}
			// One material per frame, as in refreshColor.
			yield return null;
		}
		if (_skining) {
			_renderer.GetComponent<Renderer>().materials = _defaultMaterials;
		} else {
			_renderer2.GetComponent<Renderer>().materials = _defaultMaterials;
		}
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2) {
			StartCoroutine("lightEmittion");
		}
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	/// <summary>
	/// Identical to refreshColor except that it has no LCD branch, so LCD materials keep their
	/// current settings.
	/// </summary>
	IEnumerator refreshColorNoLcd() {
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for (int i = 0; i < 5; i++) {
			_colorCodeR [i] = float.Parse(_buildingData._colorCode.Substring (i*9    ,3)) / 100;
			_colorCodeG [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 3,3)) / 100;
			_colorCodeB [i] = float.Parse(_buildingData._colorCode.Substring (i*9+ 6,3)) / 100;
		}
		for (int i2 = 0; i2 < _defaultMaterials.Length; i2++) {
			Material mat = _defaultMaterials [i2];
			string matName = mat.name;
			if(matName.IndexOf ("color1") >=0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",0.98f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if(matName.IndexOf ("color2") >=0){
				mat.SetFloat("_Metallic",0.55f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if(matName.IndexOf ("color3") >=0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",0.85f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if(matName.IndexOf ("color4") >=0){
				mat.SetFloat("_Metallic",0.8f);
				mat.SetFloat("_Glossiness",0.438f);
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
				mat.color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if(matName.IndexOf ("color5") >=0){
				mat.SetFloat("_Metallic",0.7f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetFloat("_SpecularHighlights",0.0f);
				mat.SetFloat("_GlossyReflections", 0.0f);
				mat.color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				float glow = _brighter ? 1.8f : 1.2f;
				mat.SetColor("_EmissionColor", new Color (_colorCodeR[4] *glow, _colorCodeG[4] *glow, _colorCodeB[4] *glow));
			} else if(matName.IndexOf ("JKR") >=0){
				mat.color = new Color (1f, 0.2f, 0.2f);
				mat.SetColor("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			} else if(matName.IndexOf ("TRSP") >=0){
				mat.SetFloat("_Mode", 3);
				mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				mat.SetInt("_ZWrite", 0);
				mat.DisableKeyword("_ALPHATEST_ON");
				mat.DisableKeyword("_ALPHABLEND_ON");
				mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
				mat.renderQueue = 3000;
				mat.SetFloat("_Metallic",0.6f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetColor("_Color",new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.7f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections", 1.0f);
			}
			yield return null;
		}
		if (_skining) {
			_renderer.GetComponent<Renderer>().materials = _defaultMaterials;
		} else {
			_renderer2.GetComponent<Renderer>().materials = _defaultMaterials;
		}
		// Same light-effect condition as in the other refresh routines.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus <2) {
			StartCoroutine("lightEmittion");
		}
		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds(1f);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

    /// <summary>
    /// Reapplies styling from the arrays as last parsed: no comparison with _colorcodeLog, no
    /// parsing, no flag changes and no light effect. Before any refresh has run, the arrays hold
    /// only their inspector values.
    /// </summary>
    IEnumerator resetMaterial()
    {
        int i2 = 0;
        while (i2 < _defaultMaterials.Length)
        {
            if (_defaultMaterials[i2].name.IndexOf("color1") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 0.98f);
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[i2].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (_defaultMaterials[i2].name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 1.0f);
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[i2].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (_defaultMaterials[i2].name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 0.85f);
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[i2].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (_defaultMaterials[i2].name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 0.438f);
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[i2].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (_defaultMaterials[i2].name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 1.0f);
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 0.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 0.0f);
                _defaultMaterials[i2].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // The albedo ends as opaque black, so color5 parts show only their emission
                // colour.
                _defaultMaterials[i2].color = new Color (0, 0, 0, 1);
                if (_brighter) _defaultMaterials[i2].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                else _defaultMaterials[i2].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
            }
            else if (_defaultMaterials[i2].name.IndexOf("JKR") >= 0)
            {
                _defaultMaterials[i2].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[i2].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (_defaultMaterials[i2].name.IndexOf("TRSP") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Mode", 3);
                // Source blend is One here rather than SrcAlpha as in the refresh routines; the
                // other translucent settings match refreshColor.
                _defaultMaterials[i2].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                _defaultMaterials[i2].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _defaultMaterials[i2].SetInt("_ZWrite", 0);
                _defaultMaterials[i2].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[i2].DisableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[i2].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                _defaultMaterials[i2].renderQueue = 3000;
                _defaultMaterials[i2].SetFloat("_Metallic", 0.6f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 1.0f);
                _defaultMaterials[i2].SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 1.0f);
            }
            else if (_defaultMaterials[i2].name.IndexOf("LCD") >= 0)
            {
                _defaultMaterials[i2].SetFloat("_Metallic", 1.0f);
                _defaultMaterials[i2].SetFloat("_Glossiness", 1.0f);
                _defaultMaterials[i2].SetColor("_Color", new Color(1f, 1f, 1f));
                _defaultMaterials[i2].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[i2].SetFloat("_GlossyReflections", 0.0f);
            }
            // Also spreads the work over one frame per material.
            yield return null;
            i2++;
        }
        // Same renderer choice as in the refresh routines.
        if (_skining)
        {
            _renderer.GetComponent<Renderer>().materials = _defaultMaterials;
        }
        else
        {
            _renderer2.GetComponent<Renderer>().materials = _defaultMaterials;
        }
        yield break;
    }
}
