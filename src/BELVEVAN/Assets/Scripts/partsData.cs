using UnityEngine;
using System.Collections;

public class partsData : MonoBehaviour
{

	public Transform[] _connectors;
	public float _sumbSize = 0.2f;
	public Vector3 _sumbPos;
	public Vector3 _sumbRot;
	public bool _isSmall;
	public bool _isEmitter;
	public bool _includeFirePoint;
	public GameObject _miscObj;
	public GameObject[] _outlines;
	public GameObject _hitCol;
	public GameObject _trail;
	public bool _cgChk;
	public int _selfHierarchy;
	public bool _isUsableAst;
	public bool _isJkr;


	[Header ("###パーツ説明###")]
	public string _partName;
	[Multiline (5)]
	public string _partDetailJP;
	[Multiline (5)]
	public string _partDetailEn;
	[Multiline (5)]
	public string _partsDetailCt;
	[Multiline (5)]
	public string _partsDetailCs;
	[Multiline (5)]
	public string _partsDetailKr;
	public int _partPrice;
	
	[Header ("###パーツパラメータ###")]
	[Range(-4,10)]
	public int _armor;
	[Range(-4,20)]
	public int _energyCapcity;
	[Range(-4,20)]
	public int _generation;
	[Range(-4,20)]
	public int _processing;
	[Range(-4,20)]
	public int _lockRange;
	[Range(-4,10)]
	public int _maxSpeed;
	[Range(-4,10)]
	public int _maxWeight;
	[Range(-4,10)]
	public int _corneringForce;
	[Range(-4,10)]
	public int _bstForce;
	[Range(-4,10)]
	public int _sbstForce;
	[Range(-4,10)]
	public int _absorbEnergy;
	[Range(0,10)]
	public int _extraAbility;
	[Range(-50,50)]
	public float _etc;


	[Header ("###ウェポンパラメータ###")]
	[Range(-10,20)]
	public int _wArmor;
	[Range(-250,250)]
	public int _wCapacity;
	[Range(-250,250)]
	public int _wCooling;
	[Range(-250,250)]
	public int _wGeneration;
	[Range(-250,250)]
	public int _wEtc;
	public int _wUsage;
	public int _wHeat;
	public float _wPow;
	public float _wSpd;
	public float _wBulletWeight;
	public float _wBulletSize;
	public float _wHeatCoe;
	public float _wTime;
	[Range(-40,500)]
	public int _wAddPow;
	[Range(-40,500)]
	public int _wAddSpd;
	[Range(-40,500)]
	public int _wAddWeight;
	[Range(-40,500)]
	public int _wAddTime;
	[Range(0,1)]
	public int _wHomingHalf;
	[Range(0,1)]
	public int _wHomingFull;
	[Range(0,1)]
	public int _wHomingScope;
	[Range(0,3)]
	public int _wType;
	public int _wExtraAbility;
	public GameObject _snipeCam;
	
	public bool _isModded;
	public float _assistPrice;
	public int _isPassiveAssist;
	
	private buildMachine _builder;
	
	/// <summary>
	/// Only parts with a fire point or emitters, and only when _currentPlace is 1, register a fire
	/// mouse.
	/// </summary>
	void Start ()
	{
		if (_includeFirePoint || _isEmitter) {
			if (commonVariables._currentPlace == 1) {
				StartCoroutine ("setMouse");
			}
		}		
	}
	
	void Update ()
	{
		// The hit collider follows the global switch every frame; parts without one are skipped.
		if (commonVariables._partsCollisionEnable) {
			if (_hitCol != null) {
				_hitCol.SetActive (true);
			}
		} else {
			if (_hitCol != null) {
				_hitCol.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Climbs one parent per frame until the parent holds a weaponSystem, so the part must sit
	/// under one; reaching the root without it throws.
	/// </summary>
	IEnumerator setMouse ()
	{
		if (_isEmitter) {
			GameObject _pr = gameObject;
			while (_pr.transform.parent.gameObject.GetComponent<weaponSystem> () == null) {
				_pr = _pr.transform.parent.gameObject;
				yield return null;
			}
			weaponSystem _wP = _pr.transform.parent.gameObject.GetComponent<weaponSystem> ();
			// Takes the first empty _mouse slot; if every slot is filled, this emitter is not
			// registered.
			for (int _itr = 0; _itr < _wP._mouse.Length; _itr++) {
				if (_wP._mouse [_itr] == null) {
					_wP._mouse [_itr] = _miscObj.transform;
					break;
				}				
			}
			// The fire mouse is placed only once controls are no longer frozen (_fleezeControl
			// back to 0).
			while (commonVariables._fleezeControl != 0) {
				yield return null;
			}
			_miscObj.GetComponent<moveMouse> ().setFireMousePos ();
		}
		yield return null;
	}

	/// <summary>
	/// Retries each frame until a buildMachine is found among the parents; with none it never ends.
	/// </summary>
	IEnumerator findBuilder ()
	{
		while (_builder == null) {
			_builder = GetComponentInParent<buildMachine> ();
			yield return null;
		}
	}

	public void outlineCtrl (bool _sw)
	{
		// Each overlapping pair is counted once from each side, so 2 or more means at least one
		// overlap; outlines are then left as they are.
		if (commonVariables._partsCollisionError >= 2) {
			return;
		}
		for (int _itr = 0; _itr < _outlines.Length; _itr++) {
			_outlines [_itr].SetActive (_sw);
		}
	}
	
	/// <summary>
	/// Clears _markerVisible on the markers of this part and the parts on it; hideAllMarker sets
	/// it.
	/// </summary>
	public void releaseAllMarker ()
	{
		guideMarkerManager[] _markers = transform.GetComponentsInChildren<guideMarkerManager> ();
		for (int _itr = 0; _itr < _markers.Length; _itr++) {
			_markers [_itr]._markerVisible = false;
		}
	}
	
	/// <summary>
	/// Enables only markers whose _markerVisible is false.
	/// </summary>
	public void enabledAllMarker ()
	{
		guideMarkerManager[] _markers = transform.GetComponentsInChildren<guideMarkerManager> ();
		for (int _itr = 0; _itr < _markers.Length; _itr++) {
			if (!_markers [_itr]._markerVisible) {
				_markers [_itr]._markerEnable = true;
			}
		}
	}
	
	public void hideAllMarker ()
	{
		guideMarkerManager[] _markers = transform.GetComponentsInChildren<guideMarkerManager> ();
		for (int _itr = 0; _itr < _markers.Length; _itr++) {
			_markers [_itr]._markerVisible = true;
		}
	}

	public int _assistType;//Kind of assist the part gives (kept in playerParameter._assistTypeMain)
	public bool _isSh;//Assist part that fires a bullet while the machine somersaults
	public int _wPartsType;//Element of a weapon core (index in ModElementInfo.elementColor, 0: none)
	public int _wLauncher;//Launcher of a weapon core (0: none)

	//Emitter part ("E..."), counted by the garage as an emitter
	public bool isEmitter {
		// An empty object name throws here.
		get { return gameObject.name.Substring (0, 1) == "E"; }
	}

	//Moving joint part ("M..."), counted by the garage as a module
	public bool isModule {
		get { return gameObject.name.Substring (0, 1) == "M"; }
	}

	//Part name, as written in the build code
	public string _hierarchy {
		get { return gameObject.name; }
	}

	//Number of parts the part hangs under (0: set on the machine's body)
	public int _connHierarchy {
		// Counts every partsData above, not just the direct parent: a part on a part on the body
		// gives 1.
		get {
			int _count = 0;
			Transform _tr = transform.parent;
			while (_tr != null) {
				if (_tr.GetComponent<partsData> () != null) {
					_count++;
				}
				_tr = _tr.parent;
			}
			return _count;
		}
	}

	//Connector of the parent part the part is set on (named "c1", "c2"...; 0: set on the machine's body)
	public int _connectorNumber {
		get {
			// Parent named "c3" gives 3; a name whose tail is not a number gives 0.
			if (transform.parent == null || transform.parent.GetComponentInParent<partsData> () == null) {
				return 0;
			}
			int _num;
			if (int.TryParse (transform.parent.name.Substring (1), out _num)) {
				return _num;
			}
			return 0;
		}
	}

	//Angle the part is set at around its connector
	public float _rotationAngle {
		// Unity returns this in the 0 to 360 range.
		get { return transform.localRotation.eulerAngles.z; }
	}

	//Puts the part and the parts on it back to a plain state: no outline, not yet written by a code generator
	public void partsFormatter ()
	{
		partsData[] _datas = transform.GetComponentsInChildren<partsData> ();
		for (int _itr = 0; _itr < _datas.Length; _itr++) {
			_datas [_itr]._cgChk = false;
			// Parts with no outline array are skipped.
			for (int _o = 0; _datas [_itr]._outlines != null && _o < _datas [_itr]._outlines.Length; _o++) {
				_datas [_itr]._outlines [_o].SetActive (false);
			}
		}
	}
}
