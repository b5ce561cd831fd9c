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

	IEnumerator setMouse ()
	{
		if (_isEmitter) {
			GameObject _pr = gameObject;
			while (_pr.transform.parent.gameObject.GetComponent<weaponSystem> () == null) {
				_pr = _pr.transform.parent.gameObject;
				yield return null;
			}
			weaponSystem _wP = _pr.transform.parent.gameObject.GetComponent<weaponSystem> ();
			for (int _itr = 0; _itr < _wP._mouse.Length; _itr++) {
				if (_wP._mouse [_itr] == null) {
					_wP._mouse [_itr] = _miscObj.transform;
					break;
				}				
			}
			while (commonVariables._fleezeControl != 0) {
				yield return null;
			}
			_miscObj.GetComponent<moveMouse> ().setFireMousePos ();
		}
		yield return null;
	}

	IEnumerator findBuilder ()
	{
		while (_builder == null) {
			_builder = GetComponentInParent<buildMachine> ();
			yield return null;
		}
	}

	public void outlineCtrl (bool _sw)
	{
		if (commonVariables._partsCollisionError >= 2) {
			return;
		}
		for (int _itr = 0; _itr < _outlines.Length; _itr++) {
			_outlines [_itr].SetActive (_sw);
		}
	}
	
	public void releaseAllMarker ()
	{
		guideMarkerManager[] _markers = transform.GetComponentsInChildren<guideMarkerManager> ();
		for (int _itr = 0; _itr < _markers.Length; _itr++) {
			_markers [_itr]._markerVisible = false;
		}
	}
	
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
}
