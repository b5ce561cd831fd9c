/*
 * Tints a trail, smooth trail or particle effect with a light colour read from a nine-digit field
 * of a colour code string. The code comes either from a fixed default code or from the
 * machineBuildingData found above this object in the hierarchy. Start picks the source, and the
 * coroutines parse the code into _lightColor and then start the colouring coroutine chosen by
 * _type. Update repeats the parse whenever the building's code changes while in place 1 or 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class effectsColorChanger : MonoBehaviour {

	private GameObject _rootObj;
	private machineStatus _status;
	private machineBuildingData _buildingData;
	private TrailRenderer _trail;
	private SmoothTrail _sTrail;
	private ParticleSystem _particle;
	/// <summary>
	/// Nine characters taken from index 36 of the colour code, holding three three-digit groups for
	/// red, green and blue.
	/// </summary>
	private string _lightColorCode;
	private Color _lightColor;
	/// <summary>
	/// Last colour code applied; Update re-tints only when the building's current code differs from
	/// this one.
	/// </summary>
	private string _colorCodeBack;
	/// <summary>
	/// 0 selects the trail, 1 the SmoothTrail and 2 the particle system; any other value applies no
	/// colour.
	/// </summary>
	public int _type;
	public string _defaultCode = "";

	void Start(){
		_rootObj = this.gameObject;
		// A non-empty default code takes priority; in place 3 with no default, nothing is
		// coloured.
		if( commonVariables._currentPlace != 3 && _defaultCode == "" ){
			StartCoroutine("getStatusScript");
		} else if( _defaultCode != "" ){
			StartCoroutine(setDefaultColor());
		}
	}

	void Update(){

		if( commonVariables._currentPlace == 2 || commonVariables._currentPlace == 1 ){
		
			if( _defaultCode == "" ){
				// _status stays null until getStatusScript has found the components, so nothing is
				// parsed before then.
				if( _status != null ){
					if( _colorCodeBack != _buildingData._colorCode ){
						_colorCodeBack = _buildingData._colorCode;
						_lightColorCode = _buildingData._colorCode.Substring( 36, 9 );
						// Each group is parsed as a number and scaled by 0.01, so "100050000"
						// gives red 1.0, green 0.5 and blue 0.0.
						_lightColor = new Color( float.Parse(_lightColorCode.Substring( 0, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 3, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 6, 3)) * 0.01f );
						if( _type == 0 ){
							StartCoroutine( "changeTrailColor" );
						} else if( _type == 1 ){
							StartCoroutine( "changeStrailColor" );
						} else if( _type == 2 ){
							StartCoroutine( "changeParticleColor" );
						}
					}
				}
			}

		}

	}

	IEnumerator getStatusScript(){
		
		// The lookup runs only after a one-second delay.
		yield return new WaitForSeconds( 1.0f );

		// Under "allUnits" the components sit on the grandparent; under "effects" they sit one
		// level higher.
		if( _rootObj.transform.parent.name == "allUnits" ){
			_status = _rootObj.transform.parent.transform.parent.GetComponent<machineStatus>();
			_buildingData = _rootObj.transform.parent.transform.parent.GetComponent<machineBuildingData>();

			// A code of 30 characters or fewer ends the coroutine without colouring.
			if( _buildingData._colorCode.Length > 30 ){
				_colorCodeBack = _buildingData._colorCode;
				_lightColorCode = _buildingData._colorCode.Substring( 36, 9 );
				_lightColor = new Color( float.Parse(_lightColorCode.Substring( 0, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 3, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 6, 3)) * 0.01f );
			} else {
				yield break;
			}
		} else if( _rootObj.transform.parent.name == "effects" ){
			_status = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineStatus>();
			_buildingData = _rootObj.transform.parent.transform.parent.transform.parent.GetComponent<machineBuildingData>();
			_colorCodeBack = _buildingData._colorCode;

			if( _buildingData._colorCode.Length > 30 ){
				_lightColorCode = _buildingData._colorCode.Substring( 36, 9 );
				_lightColor = new Color( float.Parse(_lightColorCode.Substring( 0, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 3, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 6, 3)) * 0.01f );
			} else {
				yield break;
			}
		} else {
			// Under any other parent, the coroutine only moves _rootObj up one level and ends
			// without colouring.
			_rootObj = _rootObj.transform.parent.gameObject;
			yield break;
		}
		
		if( _type == 0 ){
			StartCoroutine( "changeTrailColor" );
		} else if( _type == 1 ){
			StartCoroutine( "changeStrailColor" );
		} else if( _type == 2 ){
			StartCoroutine( "changeParticleColor" );
		}
		
	}

	IEnumerator setDefaultColor(){
		_lightColorCode = _defaultCode.Substring( 36, 9 );
		_lightColor = new Color( float.Parse(_lightColorCode.Substring( 0, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 3, 3)) * 0.01f, float.Parse(_lightColorCode.Substring( 6, 3)) * 0.01f );
		if( _type == 0 ){
			StartCoroutine( "changeTrailColor" );
		} else if( _type == 1 ){
			StartCoroutine( "changeStrailColor" );
		} else if( _type == 2 ){
			StartCoroutine( "changeParticleColor" );
		}		
		yield break;
	}
	
	IEnumerator changeTrailColor(){
		yield break;
	}
	
	IEnumerator changeStrailColor(){
		yield return new WaitForSeconds( 0.0f );
		_sTrail = GetComponent<SmoothTrail>();
		Material _trailMaterial = new Material( Shader.Find( "Particles/Additive" ) );
		// The new additive material is tinted white at alpha 71, and the trail fades from the
		// light colour to the same colour at zero alpha.
		_trailMaterial.SetColor( "_TintColor", new Color32( 255, 255, 255, 71 ) );
		_sTrail.TrailData.TrailMaterial = _trailMaterial;
		_sTrail.TrailData.SimpleColorOverLifeStart = _lightColor;
		_sTrail.TrailData.SimpleColorOverLifeEnd = new Color( _lightColor.r, _lightColor.g, _lightColor.b, 0.0f );
	}	
	
	IEnumerator changeParticleColor(){
		_particle = GetComponent<ParticleSystem>();
		ParticleSystem.MainModule _particleMain = _particle.main;
		// startColor applies to particles emitted from now on.
		_particleMain.startColor = new ParticleSystem.MinMaxGradient( _lightColor );
		yield break;
	}
}
