/*
 * Recolours this object's materials from a digit string in _buildingData._colorCode. Start loads
 * two audio clips and sizes _defaultMaterials to the Renderer's material count. refreshColor, and
 * repaintColor through its glossy and matte wrappers, run as coroutines. Each splits the code into
 * five RGB triples, styles every material by a tag in its name, assigns the array to one of two
 * renderers, may start lightEmittion, and clears the refresh flags on itself and _status.
 * _buildingData and _status must be set, and Start must have run, before a refresh starts.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {
	
	/// <summary>
	/// Both refresh coroutines edit this array in place and then assign the whole array to the
	/// renderer chosen by _skining, so its order must match that renderer's material slots.
	/// </summary>
	[HideInInspector]	
	public Material[] _defaultMaterials;
	
	AudioSource audiosource;
	
	/// <summary>
	/// Loaded in Start with an "as AudioClip" cast, which gives null if the resource is missing or
	/// is not an AudioClip.
	/// </summary>
	[HideInInspector]
	public AudioClip sfx;
	AudioClip nowPlaying;
	AudioClip sfx2;
	
	
	
	
	GameObject statusObject;
	/// <summary>
	/// The refresh coroutines clear its _colorRefreshSw flag when they finish or skip, and read
	/// _myNumber to decide whether to start lightEmittion.
	/// </summary>
	[HideInInspector]
	public  status _status;
	
	
	/// <summary>
	/// Holds the _colorCode string that both refresh coroutines parse; it must be assigned before
	/// either coroutine runs.
	/// </summary>
	[HideInInspector]
	public buildingData _buildingData;
	[HideInInspector]
	public buildingData _buildingData_data;
	
	//campaignData
	[HideInInspector]
	public int _useSpringNumber;
	[HideInInspector]
	public float _lightAngleX;
	[HideInInspector]
	public float _lightAngleY;
	[HideInInspector]
	public float _lightAngleZ;
	
	//Renderers
	[HideInInspector]
	public Renderer _renderer;
	/// <summary>
	/// Receives the materials when _skining is false; _renderer receives them when it is true.
	/// </summary>
	[HideInInspector]
	public Renderer _renderer2;
	[HideInInspector]
	public bool _skining;
	
	
	/// <summary>
	/// Caches the AudioSource and loads both engine clips from Resources. Only the length of
	/// _defaultMaterials comes from this object's Renderer; the array is not filled here.
	/// </summary>
	void Start () {
		
		audiosource = GetComponent<AudioSource>();
		sfx = Resources.Load("engineStartup") as AudioClip;
		sfx2 = Resources.Load("engineStartup2") as AudioClip;
		_defaultMaterials = new Material[GetComponent<Renderer>().materials.Length];

		
	}
	
	/// <summary>
	/// Coroutine that spreads the material pass over several frames and then holds the refresh
	/// flags for a further second. Its color1 surface values are 1.0 metallic and 0.98 glossiness;
	/// repaintColor takes these as parameters instead.
	/// </summary>
	public IEnumerator  refreshColor (){
		
		// When the code equals _colorcodeLog, the flags are cleared and nothing is repainted.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
			
			
		}
		if(commonVariables._gorillaMode){
			Debug.Log(name + " refreshColorPrink");
			
			Debug.Log(_buildingData.name + " refreshColor");
		}
		
		// The code must hold at least 45 digit characters, five groups of nine digits read as
		// three-digit R, G and B divided by 100; a shorter string makes Substring throw, and
		// non-digit text makes float.Parse throw. For example, group "100050000" gives R 1.0, G
		// 0.5, B 0.0.
		for(int i = 0; i < 5; i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i * 9 ) + 0 , 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i * 9 ) + 3 , 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i * 9 ) + 6 , 3)) / 100;
			
			
		}
		
		
		// Tags are tested in this order and only the first match applies, so a name holding both
		// "color2" and "TRSP" gets the color2 styling.
		for(int u = 0; u < _defaultMaterials.Length; u++){
			if(_defaultMaterials[u].name.IndexOf("color1") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",1.0f);
				_defaultMaterials[u].SetFloat("_Glossiness",0.98f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[u].color =  new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
				
			}
			else if(_defaultMaterials[u].name.IndexOf("color2") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.55f);
				_defaultMaterials[u].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[u].color =  new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
				
			}
			else if(_defaultMaterials[u].name.IndexOf("color3") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.7f);
				_defaultMaterials[u].SetFloat("_Glossiness",0.85f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[u].color =  new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
				
			}
			else if(_defaultMaterials[u].name.IndexOf("color4") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.8f);
				_defaultMaterials[u].SetFloat("_Glossiness",0.438f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[u].color =  new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
				
			}
			else if(_defaultMaterials[u].name.IndexOf("color5") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.7f);
				_defaultMaterials[u].SetFloat("_Glossiness",1.0f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[u].color =  new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// The emission is the color5 triple scaled by 1.8 or 1.2, so channels can exceed 1
				// and glow; 0.8 becomes 1.44 or 0.96.
				if(_brighter){
					_defaultMaterials[u].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.8F,_colorCodeG[4]*1.8F,_colorCodeB[4]*1.8F));
				}
				else{
					_defaultMaterials[u].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2F,_colorCodeG[4]*1.2F,_colorCodeB[4]*1.2F));
				}
			}
			else if(_defaultMaterials[u].name.IndexOf("JKR") >= 0){
				_defaultMaterials[u].color =  new Color(1.0f,0.2f,0.2f);
				_defaultMaterials[u].SetColor("_EmissionColor", new Color(1.3F,0.3F,0.3F));
				
			}
			
			else if(_defaultMaterials[u].name.IndexOf("TRSP") >= 0){
				// Sets the Standard shader to premultiplied transparency: alpha blending, depth
				// writes off, and the transparent render queue 3000. The group-2 colour is then
				// used at alpha 0.7.
				_defaultMaterials[u].SetFloat("_Mode", 3);
				_defaultMaterials[u].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				_defaultMaterials[u].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				_defaultMaterials[u].SetInt("_ZWrite", 0);
				_defaultMaterials[u].DisableKeyword("_ALPHATEST_ON");
				_defaultMaterials[u].DisableKeyword("_ALPHABLEND_ON");
				_defaultMaterials[u].EnableKeyword("_ALPHAPREMULTIPLY_ON");
				_defaultMaterials[u].renderQueue = 3000;
				_defaultMaterials[u].SetFloat("_Metallic",0.6f);
				_defaultMaterials[u].SetFloat("_Glossiness",1.0f);
				
				_defaultMaterials[u].SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.7f));
				
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				
			}else if(_defaultMaterials[u].name.IndexOf("LCD") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.0f);
				_defaultMaterials[u].SetFloat("_Glossiness",1.0f);
				// Dims the group-3 colour to 35 percent, so a channel of 1.0 becomes 0.35.
				_defaultMaterials[u].SetColor("_Color", new Color(_colorCodeR[2]*0.35F,_colorCodeG[2]*0.35F,_colorCodeB[2]*0.35F));
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",0.0f);
			}
			else if(_defaultMaterials[u].name.IndexOf("CLTH") >= 0){
				_defaultMaterials[u].SetFloat("_Metallic",0.5f);
				_defaultMaterials[u].SetFloat("_Glossiness",0.0f);
				_defaultMaterials[u].SetFloat("_SpecularHighlights",0.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",0.0f);
				_defaultMaterials[u].SetColor("_Color", new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]));
			}else if(_defaultMaterials[u].name.IndexOf("METAL") >= 0){
				_defaultMaterials[u].SetFloat("_Glossiness",0.8f);
				
				// Keeps the base colour black and puts the group-1 colour into _SpecColor instead,
				// so only the specular tint carries the colour.
				_defaultMaterials[u].SetColor("_Color", new Color(0.0f,0.0f,0.0f,1.0f));
				_defaultMaterials[u].SetFloat("_SpecularHighlights",1.0f);
				_defaultMaterials[u].SetFloat("_GlossyReflections",1.0f);
				_defaultMaterials[u].SetColor("_SpecColor", new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0],1.0f));
				
			}
			// Yields one frame per material, so a renderer with N materials takes N frames before
			// the array is assigned.
			yield return null;
		}
		// The edited array is assigned back to Renderer.materials only after every material has
		// been styled.
		if(_skining){
			_renderer.materials = _defaultMaterials;}else{
				_renderer2.materials = _defaultMaterials;
			}
			// lightEmittion starts only when all of these hold: place is 1, _myNumber is 0, race
			// debug mode is off and race status is below 2.
			if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !(config._debugRaceMode) && commonVariables._cv_raceStatus < 2){
				StartCoroutine("lightEmittion");
			}
			
			// In always-repaint mode the flags stay set after the pass. Otherwise they are cleared
			// one second later, and only then can the next refresh be recognised.
			if(!commonVariables._alwaysRepaintMode){
				yield return new WaitForSeconds(1.0f);
				
				_status._colorRefreshSw = false;
				_refreshColorOnce = false;}
			}
	
	/// <summary>
	/// Returns the repaintColor iterator without running it; nothing happens until the caller
	/// passes it to StartCoroutine. Glossy uses color1 metallic 0.8 and glossiness 1.0, while matte
	/// uses 1.0 and 0.5.
	/// </summary>
	public IEnumerator refreshColorGlossy (){
		return repaintColor(0.8f, 1.0f);
	}
	
	public IEnumerator refreshColorMatte (){
		return repaintColor(1.0f, 0.5f);
	}
	
	/// <summary>
	/// Follows the same steps as refreshColor: the early exit, the 45-digit parse, the tag order,
	/// the frame per material, the renderer choice, the lightEmittion check and the one-second flag
	/// reset. Here the color1 metallic and glossiness come from the caller.
	/// </summary>
	IEnumerator repaintColor (float color1Metallic, float color1Glossiness){
		
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		
		for(int i = 0; i < 5; i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i * 9, 3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100;
		}
		
		for(int u = 0; u < _defaultMaterials.Length; u++){
			Material mat = _defaultMaterials[u];
			string matName = mat.name;
			if(matName.IndexOf("color1") >= 0){
				setSurface(mat, color1Metallic, color1Glossiness, 1.0f, 1.0f);
				mat.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}
			else if(matName.IndexOf("color2") >= 0){
				setSurface(mat, 0.55f, 1.0f, 1.0f, 1.0f);
				mat.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}
			else if(matName.IndexOf("color3") >= 0){
				setSurface(mat, 0.7f, 0.85f, 1.0f, 1.0f);
				mat.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}
			else if(matName.IndexOf("color4") >= 0){
				setSurface(mat, 0.8f, 0.438f, 1.0f, 1.0f);
				mat.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}
			else if(matName.IndexOf("color5") >= 0){
				setSurface(mat, 0.7f, 1.0f, 0.0f, 0.0f);
				mat.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// For example, a color5 red of 0.5 gives an emission red of 0.9 when _brighter is
				// set and 0.6 when it is not.
				float glow = _brighter ? 1.8F : 1.2F;
				mat.SetColor("_EmissionColor", new Color(_colorCodeR[4]*glow,_colorCodeG[4]*glow,_colorCodeB[4]*glow));
			}
			else if(matName.IndexOf("JKR") >= 0){
				mat.color = new Color(1.0f,0.2f,0.2f);
				mat.SetColor("_EmissionColor", new Color(1.3F,0.3F,0.3F));
			}
			else if(matName.IndexOf("TRSP") >= 0){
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
				mat.SetColor("_Color", new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1],0.7f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
			}
			else if(matName.IndexOf("LCD") >= 0){
				mat.SetFloat("_Metallic",0.0f);
				mat.SetFloat("_Glossiness",1.0f);
				mat.SetColor("_Color", new Color(_colorCodeR[2]*0.35F,_colorCodeG[2]*0.35F,_colorCodeB[2]*0.35F));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",0.0f);
			}
			else if(matName.IndexOf("CLTH") >= 0){
				setSurface(mat, 0.5f, 0.0f, 0.0f, 0.0f);
				mat.SetColor("_Color", new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]));
			}
			else if(matName.IndexOf("METAL") >= 0){
				mat.SetFloat("_Glossiness",0.8f);
				mat.SetColor("_Color", new Color(0.0f,0.0f,0.0f,1.0f));
				mat.SetFloat("_SpecularHighlights",1.0f);
				mat.SetFloat("_GlossyReflections",1.0f);
				mat.SetColor("_SpecColor", new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0],1.0f));
			}
			yield return null;
		}
		
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && !(config._debugRaceMode) && commonVariables._cv_raceStatus < 2){
			StartCoroutine("lightEmittion");
		}
		
		if(!commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1.0f);
			
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}
	
	/// <summary>
	/// Writes the four Standard shader surface floats that most tag branches share: metallic,
	/// smoothness, and the specular-highlight and reflection toggles, where 0 turns each off.
	/// </summary>
	static void setSurface (Material mat, float metallic, float glossiness, float specularHighlights, float glossyReflections){
		mat.SetFloat("_Metallic",metallic);
		mat.SetFloat("_Glossiness",glossiness);
		mat.SetFloat("_SpecularHighlights",specularHighlights);
		mat.SetFloat("_GlossyReflections",glossyReflections);
	}
			
		}
