/*
 * Repaints a car's materials from a packed digit string, _buildingData._colorCode, that stores
 * colors as 9-digit slots. Each painting coroutine turns those slots into per-channel floats, then
 * walks _defaultMaterials. It picks shader settings and a color for each material from a substring
 * of the material's name, and waits one frame after each one. Only after the loop does it hand the
 * array to one of two renderers. Update starts paintingAll while _refreshColorOnce or the global
 * always-repaint flag is set, and the coroutine clears the flags when it is done. The three
 * coroutines differ in how many slots they read and which slots feed the TRSP, LCD and METAL
 * materials.
 */
using UnityEngine;
using System.Collections;

public class colorChanger : MonoBehaviour {


	/// <summary>
	/// Materials edited in place by the painting coroutines, in order; after the loop the whole
	/// array becomes the materials of the chosen renderer.
	/// </summary>
	public Material[] _defaultMaterials;
	/// <summary>
	/// Picks the emission multiplier for "color5" materials: 1.8 when true, 1.2 when false.
	/// </summary>
	public bool _brighter = false;
	/// <summary>
	/// While true, Update starts a new paintingAll every frame until a coroutine sets this back to
	/// false.
	/// </summary>
	public bool _refreshColorOnce = false;

	/// <summary>
	/// Red channel per color slot, indexed by slot number; the G and B arrays below use the same
	/// index, and a slot's three entries always form one Color.
	/// </summary>
	public float[] _colorCodeR;
	public float[] _colorCodeG;
	public float[] _colorCodeB;

	/// <summary>
	/// Chooses which renderer gets the painted array: _renderer when true, _renderer2 when false.
	/// </summary>
	public bool _skining = true;
	public bool _noCollider = false;

	private Resolver _status;
	private carBuildingData _buildingData;
	private buildInformation _buildInfo;
	/// <summary>
	/// Compared with the current color code at the start of each painting coroutine; when the two
	/// are equal, the repaint is skipped.
	/// </summary>
	private string _colorcodeLog;

	public Renderer _renderer;
	public Collider _collider;
	public Renderer _renderer2;

	// Use this for initialization
	void Start () {
	}

	void Awake () {
		
		// Cached here so the coroutines can read and clear _status._colorRefreshSw and read
		// _buildingData._colorCode without further lookups.
		_status = GetComponent<Resolver>();
		_buildingData = GetComponent<carBuildingData>();
		_buildInfo = GetComponent<buildInformation>();
		// When a buildInformation component is present, Awake stops here and the color arrays are
		// left as they are.
		if(_buildInfo !=null)return;
		
		// Eight slots cover the largest count any coroutine reads, which is eight in paintingAll9
		// and paintingAll8.
		if (_colorCodeR == null)_colorCodeR = new float[8];
		if (_colorCodeG == null)_colorCodeG = new float[8];
		if (_colorCodeB == null)_colorCodeB = new float[8];
		

	}
	
	// Update is called once per frame
	void Update () {
		
		// Update never clears this flag, so each frame it stays true starts another coroutine.
		// Several paintingAll instances can run side by side until the first one clears the flag
		// after its one-second wait.
		if (_refreshColorOnce) {
			StartCoroutine(paintingAll());
		}
		if (commonVariables._alwaysRepaintMode)StartCoroutine(paintingAll());

	}

	/// <summary>
	/// Five-slot painter. It reads slots 0–4, so the code must be at least 45 characters long, or
	/// Substring throws. TRSPS materials take slot 1, TRSPA and CLTH take slot 3, LCD takes slot 2,
	/// and METAL's specular color takes slot 0.
	/// </summary>
	public IEnumerator paintingAll () {
		
		// When the code matches the logged one, both refresh flags are cleared at once and no
		// material is touched.
		if (_colorcodeLog == _buildingData._colorCode) {
			
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// Each slot is 9 digits: R at offset 0, G at 3 and B at 6, each divided by 100. For
		// example, slot 1 text "100050000" gives R 1.0, G 0.5 and B 0.0. Three digits allow values
		// up to 9.99, so a channel can go above 1. A non-digit in a field makes float.Parse throw.
		for (var i = 0; i < 5; i++) {
				_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(0 + i * 9, 3)) / 100f;
				_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(3 + i * 9, 3)) / 100f;
				_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(6 + i * 9, 3)) / 100f;
			}

		for (var i = 0; i < (int)_defaultMaterials.Length; i++) {

				// The branches test substrings in a fixed order and the first match wins. A name
				// holding both "color2" and "TRSPS" gets the color2 settings, and "color12"
				// matches "color1".
				if (_defaultMaterials [i].name.IndexOf ("color1") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
				} else if (_defaultMaterials [i].name.IndexOf ("color2") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
				} else if (_defaultMaterials [i].name.IndexOf ("color3") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.85f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
				} else if (_defaultMaterials [i].name.IndexOf ("color4") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.8f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.43f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
					_defaultMaterials [i].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
				} else if (_defaultMaterials [i].name.IndexOf ("color5") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
					_defaultMaterials [i].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
					// Emission follows the base color scaled by the multiplier. With slot 4 at R
					// 0.5, emission red is 0.9 when brighter and 0.6 otherwise.
					if (_brighter) {
						_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
					} else {
						_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
					}

				} else if (_defaultMaterials [i].name.IndexOf ("JKR") >= 0) {
					 
					// The JKR color and emission are fixed values that ignore the color code.
					_defaultMaterials [i].color = new Color (1f, 0.2f, 0.2f);
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
				} else if (_defaultMaterials [i].name.IndexOf ("TRSPS") >= 0) {
					 

					// These lines set the Standard shader up for transparent rendering. _Mode 3 is
					// its Transparent mode, blending is SrcAlpha/OneMinusSrcAlpha, depth writes
					// are off, premultiplied alpha is on, and queue 3000 is the Transparent queue.
					// Without them, the 0.7 alpha below would not show.
					_defaultMaterials [i].SetFloat ("_Mode", 3);
					_defaultMaterials [i].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);//5
					_defaultMaterials [i].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);//10
					_defaultMaterials [i].SetInt ("_ZWrite", 0);
					_defaultMaterials [i].DisableKeyword ("_ALPHATEST_ON");
					_defaultMaterials [i].DisableKeyword ("_ALPHABLEND_ON");
					_defaultMaterials [i].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
					_defaultMaterials [i].renderQueue = 3000;

					_defaultMaterials [i].SetFloat ("_Metallic", 0.6f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					// An alpha of 0.7 leaves this surface partly see-through; its RGB comes from
					// slot 1.
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1], 0.7f));
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				} else if (_defaultMaterials [i].name.IndexOf ("TRSPA") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Mode", 3);
					_defaultMaterials [i].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);//5
					_defaultMaterials [i].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);//10
					_defaultMaterials [i].SetInt ("_ZWrite", 0);
					_defaultMaterials [i].DisableKeyword ("_ALPHATEST_ON");
					_defaultMaterials [i].DisableKeyword ("_ALPHABLEND_ON");
					_defaultMaterials [i].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
					_defaultMaterials [i].renderQueue = 3000;

					_defaultMaterials [i].SetFloat ("_Metallic", 0.6f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3], 0.7f));
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				}else if (_defaultMaterials [i].name.IndexOf ("LCD") >= 0) {
					_defaultMaterials [i].SetFloat ("_Metallic", 0f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					// The LCD color is slot 2 dimmed to 35 percent, so a channel of 1.0 becomes
					// 0.35.
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR[2]*0.35f, _colorCodeG[2]*0.35f, _colorCodeB[2]*0.35f));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);

				} else if(_defaultMaterials [i].name.IndexOf ("CLTH") >= 0){
				_defaultMaterials [i].SetFloat ("_Metallic", 0.5f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));


				}else if (_defaultMaterials [i].name.IndexOf ("METAL") >= 0) {
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.8f);
					// METAL keeps a black base color and takes its visible tint from _SpecColor
					// instead.
					_defaultMaterials [i].SetColor ("_Color", new Color (0,0,0,1));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].SetColor ("_SpecColor", new Color (_colorCodeR[0], _colorCodeG[0], _colorCodeB[0],1));
				}
			// Waits one frame per material, so a car with N materials takes N frames before the
			// renderer receives the array.
			yield return null;
			
		}
		
		// The renderer gets the array only after every material has been edited, so it picks up
		// all the changes in one assignment.
		if (_skining) _renderer.materials = _defaultMaterials;
		else _renderer2.materials = _defaultMaterials;
		

			
		// The lightEmittion coroutine, looked up by name, starts only when currentPlace is 1, this
		// car's _myNumber is 0, debug race mode is off and race status is below 2.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine ("lightEmittion");
		} 

		// In always-repaint mode the flags are left alone, because Update will start another pass
		// on the next frame anyway.
		if (!commonVariables._alwaysRepaintMode) {
				// The one-second wait keeps _refreshColorOnce true that long, so Update keeps
				// starting new instances during the wait.
				yield return new WaitForSeconds (1);
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;
			}

	

	}
	

	/// <summary>
	/// Eight-slot painter. It reads slots 0–7, so the code must be at least 72 characters long. It
	/// matches any "TRSP" name to slot 7, LCD to slot 5, CLTH to slot 3 and METAL's specular color
	/// to slot 6. It has no length padding, so a 45-character code makes Substring throw at slot 5.
	/// </summary>
	public IEnumerator paintingAll9 () {
		
		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		// Slot 7 starts at character 63 and its blue field ends at character 72, the minimum
		// length this loop needs.
		for (var i = 0; i < 8; i++) {

				_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (0 + i * 9, 3)) / 100f;
				_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (3 + i * 9, 3)) / 100f;
				_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (6 + i * 9, 3)) / 100f;
			}

		for (var i = 0; i < (int)_defaultMaterials.Length; i++) {
				if (_defaultMaterials [i].name.IndexOf ("color1") >= 0) {
					_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
				} else if (_defaultMaterials [i].name.IndexOf ("color2") >= 0) {
					_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
				} else if (_defaultMaterials [i].name.IndexOf ("color3") >= 0) {
					_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.85f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
					_defaultMaterials [i].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
				} else if (_defaultMaterials [i].name.IndexOf ("color4") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.8f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.43f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
					_defaultMaterials [i].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
				} else if (_defaultMaterials [i].name.IndexOf ("color5") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
					_defaultMaterials [i].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
					if (_brighter) {
						_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
					} else {
						_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
					}

				} else if (_defaultMaterials [i].name.IndexOf ("JKR") >= 0) {
					 
					_defaultMaterials [i].color = new Color (1f, 0.2f, 0.2f);
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
				} else if (_defaultMaterials [i].name.IndexOf ("TRSP") >= 0) {
					 

					_defaultMaterials [i].SetFloat ("_Mode", 3);
					_defaultMaterials [i].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);//5
					_defaultMaterials [i].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);//10
					_defaultMaterials [i].SetInt ("_ZWrite", 0);
					_defaultMaterials [i].DisableKeyword ("_ALPHATEST_ON");
					_defaultMaterials [i].DisableKeyword ("_ALPHABLEND_ON");
					_defaultMaterials [i].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
					_defaultMaterials [i].renderQueue = 3000;

					_defaultMaterials [i].SetFloat ("_Metallic", 0.6f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					// The transparent surface takes its color from slot 7 here, not from slot 1 or
					// 3 as in paintingAll.
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [7], _colorCodeG [7], _colorCodeB [7], 0.7f));
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				} else if (_defaultMaterials [i].name.IndexOf ("LCD") >= 0) {
					
					_defaultMaterials [i].SetFloat ("_Metallic", 0f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
					// LCD uses slot 5 at 35 percent in this variant.
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [5]*0.35f, _colorCodeG [5]*0.35f, _colorCodeB [5]*0.35f));
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);

				} else if (_defaultMaterials [i].name.IndexOf ("CLTH") >= 0) {
					
					_defaultMaterials [i].SetFloat ("_Metallic", 0.5f);
					_defaultMaterials [i].SetFloat ("_Glossiness", 0f);
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
					_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]));


				} else if (_defaultMaterials [i].name.IndexOf ("METAL") >= 0) {
					 
					_defaultMaterials [i].SetFloat ("_Glossiness", 0.8f);
					_defaultMaterials [i].SetColor ("_Color", new Color (0, 0, 0, 1));
					_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
					_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
					// The METAL specular tint comes from slot 6 here; paintingAll uses slot 0.
					_defaultMaterials [i].SetColor ("_SpecColor", new Color (_colorCodeR [6], _colorCodeG [6], _colorCodeB [6], 1));
				}
			yield return null;
		}
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine ("lightEmittion");
		} 

		if (!commonVariables._alwaysRepaintMode) {
			yield return new WaitForSeconds (1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}

	}

	/// <summary>
	/// Same as paintingAll9, except that a 45-character code, which holds five slots, is padded
	/// with zeros to 72 characters first. The padding makes slots 5–7 black, so TRSP, LCD and METAL
	/// get zero RGB.
	/// </summary>
	public IEnumerator paintingAll8 () {

		if (_colorcodeLog == _buildingData._colorCode) {
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}

		for (var i = 0; i < 8; i++) {

			// This check runs on every pass but can only match on the first one, because padding
			// grows the string to 72 characters. The padding is written back into
			// _buildingData._colorCode, so the shared code stays 72 characters long afterwards.
			// Lengths other than 45 and below 72 still make Substring throw.
			if (_buildingData._colorCode.Length == 45) {
				// The 27 zeros are exactly three 9-digit slots, which take the string from 45 to
				// 72 characters.
				_buildingData._colorCode += "000000000000000000000000000";
			}




			_colorCodeR [i] = float.Parse (_buildingData._colorCode.Substring (0 + i * 9, 3)) / 100f;
			_colorCodeG [i] = float.Parse (_buildingData._colorCode.Substring (3 + i * 9, 3)) / 100f;
			_colorCodeB [i] = float.Parse (_buildingData._colorCode.Substring (6 + i * 9, 3)) / 100f;
		}


		for (var i = 0; i < (int)_defaultMaterials.Length; i++) {
			if (_defaultMaterials [i].name.IndexOf ("color1") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				_defaultMaterials [i].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
			} else if (_defaultMaterials [i].name.IndexOf ("color2") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.55f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1.0f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				_defaultMaterials [i].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
			} else if (_defaultMaterials [i].name.IndexOf ("color3") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.85f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
				_defaultMaterials [i].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
			} else if (_defaultMaterials [i].name.IndexOf ("color4") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.8f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.43f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				_defaultMaterials [i].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
			} else if (_defaultMaterials [i].name.IndexOf ("color5") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.7f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
				_defaultMaterials [i].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
				if (_brighter) {
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));
				} else {
					_defaultMaterials [i].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));
				}

			} else if (_defaultMaterials [i].name.IndexOf ("JKR") >= 0) {
				_defaultMaterials [i].color = new Color (1f, 0.2f, 0.2f);
				_defaultMaterials [i].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
			} else if (_defaultMaterials [i].name.IndexOf ("TRSP") >= 0) {

				_defaultMaterials [i].SetFloat ("_Mode", 3);
				_defaultMaterials [i].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);//5
				_defaultMaterials [i].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);//10
				_defaultMaterials [i].SetInt ("_ZWrite", 0);
				_defaultMaterials [i].DisableKeyword ("_ALPHATEST_ON");
				_defaultMaterials [i].DisableKeyword ("_ALPHABLEND_ON");
				_defaultMaterials [i].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials [i].renderQueue = 3000;

				_defaultMaterials [i].SetFloat ("_Metallic", 0.6f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				// With a padded code, slot 7 is all zeros, so this becomes black at alpha 0.7.
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [7], _colorCodeG [7], _colorCodeB [7], 0.7f));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1);
			} else if (_defaultMaterials [i].name.IndexOf ("LCD") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 1f);
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [5]*0.35f, _colorCodeG [5]*0.35f, _colorCodeB [5]*0.35f));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0f);

			} else if (_defaultMaterials [i].name.IndexOf ("CLTH") >= 0) {
				_defaultMaterials [i].SetFloat ("_Metallic", 0.5f);
				_defaultMaterials [i].SetFloat ("_Glossiness", 0f);
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 0f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 0);
				_defaultMaterials [i].SetColor ("_Color", new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]));


			} else if (_defaultMaterials [i].name.IndexOf ("METAL") >= 0) {
				_defaultMaterials [i].SetFloat ("_Glossiness", 0.8f);
				_defaultMaterials [i].SetColor ("_Color", new Color (0, 0, 0, 1));
				_defaultMaterials [i].SetFloat ("_SpecularHighlights", 1f);
				_defaultMaterials [i].SetFloat ("_GlossyReflections", 1f);
				// With a padded code, slot 6 is zero, so the specular color is black.
				_defaultMaterials [i].SetColor ("_SpecColor", new Color (_colorCodeR [6], _colorCodeG [6], _colorCodeB [6], 1));
			}
			// Same one-frame-per-material pacing as in the other painters.
			yield return null;
		}
		if (_skining) {
			_renderer.materials = _defaultMaterials;
		} else {
			_renderer2.materials = _defaultMaterials;
		}

		// Uses the same race-state test as the other painters before starting lightEmittion by
		// name.
		if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
			StartCoroutine ("lightEmittion");
		} 

		if (!commonVariables._alwaysRepaintMode) {
			// After one second, both refresh flags are cleared, unless always-repaint mode is on.
			yield return new WaitForSeconds (1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}

	}

}
