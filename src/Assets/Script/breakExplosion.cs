/*
 * Plays a machine's break-up effect and keeps its break particles tinted to match the machine's
 * color code. While commonVariables._cv_raceStatus is 2, Update watches machineStatus: the first
 * frame health is at or below zero with no override, it starts breakEffects once, and health
 * rising above zero re-arms it. On the same frames it compares a nine-character slice of
 * _buildData._colorCode with the last one applied and, when it differs, calls changeParticleColor
 * to recolor three particle systems. breakEffects then fires the systems a frame apart and
 * finishes by exploding the mesh.
 */
using UnityEngine;
using System.Collections;

public class breakExplosion : MonoBehaviour {
	public MeshExploder _meshExploder;
	public ParticleSystem _breakParticle;
	public ParticleSystem _breakParticle2;
	public ParticleSystem _breakParticle3;
	public ParticleSystem _breakParticleOthers;

	public machineStatus _status;
	public machineBuildingData _buildData;

	public bool _isMine;

	/// <summary>
	/// Last color slice applied; it starts null, so the first Update in race status 2 always
	/// recolors.
	/// </summary>
	private string _colorCodeLog;
	/// <summary>
	/// Latch so breakEffects starts only once per death; cleared when health goes back above zero.
	/// </summary>
	private bool _once;

	public Color _redColorDeep;
	public Color _redColorLight;
	public Color _greenColorDeep;
	public Color _greenColorLight;
	public Color _blueColorDeep;
	public Color _blueColorLight;
	public Color _yellowColorDeep;
	public Color _yellowColorLight;
	public Color _purpleColorDeep;
	public Color _purpleColorLight;
	public Color _greyColorDeep;
	public Color _greyColorLight;


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if(commonVariables._cv_raceStatus == 2){
			if(config._gBreakEffects){
				if ((_status._currentHealth <= 0) && !_status._enabledOverride && !_once) {
					_once = true;
					StartCoroutine("breakEffects");
				}else if ((_status._currentHealth > 0) && _once) {
					_once = false;
				}
			}

			//colorCodeが2重になるバグ防止
			if(_colorCodeLog != _buildData._colorCode.Substring(36,9)){
				//パーティクル色切り替え
				_colorCodeLog = _buildData._colorCode.Substring(36,9);
				changeParticleColor();
			}
		}
	}

	/// <summary>
	/// Precondition: _colorCode has at least 45 characters and characters 36 to 44 are digits, or
	/// Substring or int.Parse throws.
	/// </summary>
	void changeParticleColor(){
		Color SetToColor1;
		Color SetToColor2;
		string colorCode = _buildData._colorCode.Substring(36,9);

		// Splits the slice into three three-digit values and picks a palette pair by which value
		// dominates. For "200100050", 200-15=185 beats both 100 and 50, so red. For "150140020" no
		// single value leads by 15, but 150+140-14=276 exceeds 20*2, so yellow.
		int color1 = int.Parse(colorCode.Substring(0,3));
		int color2 = int.Parse(colorCode.Substring(3,3));
		int color3 = int.Parse(colorCode.Substring(6,3));

		if ((color1-15)>color2 && (color1-15)>color3) {
			SetToColor1 = _redColorDeep;
			SetToColor2 = _redColorLight;
		}else if ((color2-15)>color1 && (color2-15)>color3) {
			SetToColor1 = _greenColorDeep;
			SetToColor2 = _greenColorLight;
		}else if ((color3-15)>color1 && (color3-15)>color2) {
			SetToColor1 = _blueColorDeep;
			SetToColor2 = _blueColorLight;
		}else if ((color1+color2-14)>(color3*2)) {
			SetToColor1 = _yellowColorDeep;
			SetToColor2 = _yellowColorLight;
		}else if ((color1+color3-14)>(color2*2)) {
			SetToColor1 = _purpleColorDeep;
			SetToColor2 = _purpleColorLight;
		}else if ((color3+color2-14)>(color1*2)) {
			SetToColor1 = _greenColorDeep;
			SetToColor2 = _greenColorLight;
		}else{
			SetToColor1 = _greyColorDeep;
			SetToColor2 = _greyColorLight;
		}

		ParticleSystem.MainModule psMain = _breakParticle2.main;
		psMain.startColor = new ParticleSystem.MinMaxGradient(SetToColor1, SetToColor2);
			
		ParticleSystem.MainModule psMain2 = _breakParticle3.main;
		// This system fades from white to the light color rather than using the deep one.
		psMain2.startColor = new ParticleSystem.MinMaxGradient(Color.white, SetToColor2);
		
		ParticleSystem.MainModule psMain3 = _breakParticleOthers.main;
		psMain3.startColor = new ParticleSystem.MinMaxGradient(SetToColor1, SetToColor2);
	}

	/// <summary>
	/// Frame timing: _breakParticle plays at once; two frames later either _breakParticle2 (own
	/// machine) or _breakParticleOthers plays, again on the next frame, then _breakParticle3, and
	/// one frame after that the mesh explodes.
	/// </summary>
	IEnumerator breakEffects(){
		_breakParticle.Play();
		yield return null;

		yield return null;
		if(_isMine){
			_breakParticle2.Play();
		}else{
			_breakParticleOthers.Play();
		}
		yield return null;
		if(_isMine){
			_breakParticle2.Play();
		}else{
			_breakParticleOthers.Play();
		}
		yield return null;
		_breakParticle3.Play();
		yield return null;

		_meshExploder.Explode();

	}
}
