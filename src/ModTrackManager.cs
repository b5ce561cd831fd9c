/*
 * Restyles the materials of one modded race track at runtime and reports which scene names count
 * as modded. SelectTrack is the entry point: for "raceC07" it runs District72, which finds the
 * District72 object, rewrites each of its materials by the first name fragment that matches, and
 * builds a new cubemap skybox; SelectTrack then raises _refreshCruiseTargetsOnce. The static flags
 * are shared state that initModdedTrack clears in Start and raises once the shared scene objects
 * have been moved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModTrackManager
{
	/// <summary>
	/// Each entry carries one leading character that CheckModScene strips before comparing, so
	/// "1raceC07" matches the scene name "raceC07".
	/// </summary>
	public static string[] _ModTrackNames = new string[] {
		"1raceC07",
	};

	/// <summary>
	/// Raised by SelectTrack and by initModdedTrack's scene transfer, and cleared in
	/// initModdedTrack.Start.
	/// </summary>
	public static bool _refreshCruiseTargetsOnce = false;
	/// <summary>
	/// Polled by initModdedTrack.Update; when true it reruns SelectTrack for the current scene and
	/// is then cleared, so setting it once gives exactly one reload.
	/// </summary>
	public static bool _forceReloadTrigger = false;
	public static bool _unloadAdditiveObjects = false;
	/// <summary>
	/// False from initModdedTrack.Start until SceneTransfer has moved the shared objects and
	/// switched the active scene.
	/// </summary>
	public static bool _beginMachineInstantiation = false;

	public static void TrackMaterialInit() {
	}

	/// <summary>
	/// Returns true if any listed name, minus its first character, equals sceneName exactly, case
	/// included; with no entries it returns false. The loop does not stop at a match, so duplicate
	/// entries change nothing.
	/// </summary>
	public static bool CheckModScene (string sceneName) {
		bool test = false;

		for ( int i = 0; i < _ModTrackNames.Length; i++ ) { //Checks if scene is modded scene
			if ( _ModTrackNames[i].Substring ( 1 ) == sceneName ) {
				test = true;
			}
		}
		return test;
	}

	//*****************/
	//      RACE C07   /
	//*****************/
	public static void District72 ( ) {

		// GameObject.Find only sees active objects, and a missing District72 object or
		// MeshRenderer throws here, so this needs the track scene loaded. The materials are edited
		// in place, so every renderer sharing one of them changes too.
		Material[] ground = GameObject.Find ( "District72" ).GetComponent<MeshRenderer> ( ).sharedMaterials;

		// Branches are tested in order and only the first matching name fragment applies: a
		// material named "RoadGuide" gets the Road settings, never Guide. Names matching no
		// fragment keep their settings. Every branch swaps in shader slot 0 of
		// ModPartManagment._shaderLibrary, and the property names below only take effect if that
		// shader declares them.
		for ( int i = 0; i < ground.Length; i++ ) {
			if ( ground [ i ].name.Contains ( "BuildingRoof" ) ) {
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(150, 150, 150, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 0.15f);
				ground[i].DisableKeyword("_EMISSION");
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("BuildingWall")){
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(70, 70, 70, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 0.9f);
				ground[i].DisableKeyword("_EMISSION");
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("Crystal")){
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(150, 150, 200, 255);
				ground[i].SetFloat("_Metallic", 0.5f);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].DisableKeyword("_EMISSION");
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("Ground")){
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(0, 0, 0, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].DisableKeyword("_EMISSION");
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("Road"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(50, 50, 50, 255);
				ground[i].SetFloat("_Metallic", 0.75f);
				ground[i].SetFloat("_Glossiness", 0.75f);
				// The same texture goes into both the normal map and the height map, with
				// _BumpScale 0.5 and _Parallax 0.08 setting how strongly each is applied.
				ground[i].SetTexture("_BumpMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_color01" ) );
				ground[i].SetFloat("_BumpScale", 0.5f);
				ground[i].SetTexture("_ParallaxMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_color01" ) );
				ground[i].SetFloat("_Parallax", 0.08f);
				ground[i].DisableKeyword("_EMISSION");
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("Guide"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				// _Mode 2, the SrcAlpha/OneMinusSrcAlpha blend factors, no depth writes, the alpha
				// keywords and render queue 3000 (Unity's Transparent queue) together switch the
				// material to alpha-blended transparency; the same sequence recurs for LightBlue,
				// LightCheckpoint and MinimapMaterial.
				ground[i].SetFloat("_Mode", 2f);
				ground[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				ground[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				ground[i].SetInt("_ZWrite", 0);
				ground[i].DisableKeyword("_ALPHATEST_ON");
				ground[i].EnableKeyword("_ALPHABLEND_ON");
				ground[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				ground[i].renderQueue = 3000;
				ground[i].color = new Color32(0, 0, 0, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].SetTexture("_MainTex", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_arrow" ) );
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetTexture("_EmissionMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_arrow" ) );
				// A blue channel of 1.9 is an HDR value above 1, so the arrow's emission can
				// exceed what the base color reaches.
				ground[i].SetColor("_EmissionColor", new Color(0, 0.8f, 1.9f, 1));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightTex")){
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(255, 255, 255, 255);
				ground[i].SetFloat("_Metallic", 0.6f);
				ground[i].SetFloat("_Glossiness", 0.1f);
				// Albedo, normal and height textures are loaded by name from _coreBundle on each
				// match, once per matching material.
				ground[i].SetTexture("_MainTex", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_green" ) );
				ground[i].SetTexture("_BumpMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_rockNormal" ) );
				ground[i].SetFloat("_BumpScale", 1);
				ground[i].SetTexture("_ParallaxMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_rockNormal" ) );
				ground[i].SetFloat("_Parallax", 0.08f);
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightSign"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(100, 100, 100, 100);
				ground[i].SetFloat("_Metallic", 0.75f);
				ground[i].SetFloat("_Glossiness", 0.75f);
				ground[i].SetTexture("_MainTex", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_screens" ) );
				// The offset is stored on the material property, so setting it for _EmissionMap
				// before that texture is assigned still holds.
				ground[i].SetTextureOffset("_MainTex", new Vector2(2,2));
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color32(255, 255, 255, 255));
				ground[i].SetTextureOffset("_EmissionMap", new Vector2(2,2));
				ground[i].SetTexture("_EmissionMap", ( Texture ) ModPartManagment._coreBundle.LoadAsset<Texture2D> ( "C07_screens" ) );
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightBlue"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].SetFloat("_Mode", 2f);
				ground[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				ground[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				ground[i].SetInt("_ZWrite", 0);
				ground[i].DisableKeyword("_ALPHATEST_ON");
				ground[i].EnableKeyword("_ALPHABLEND_ON");
				ground[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				ground[i].renderQueue = 3000;
				// Alpha 200 of 255 gives about 0.78 opacity under the blend set above.
				ground[i].color = new Color32(0, 0, 0, 200);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 0.85f);
				ground[i].SetFloat("_SpecularHighlights", 1);
				ground[i].SetFloat("_GlossyReflections", 1);
			}
			else if (ground[i].name.Contains("LightGreen"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(200, 255, 0, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color(0.8f, 1, 0.07f));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightBright"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(1, 1, 1, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color(1.2f, 1.2f, 1.2f, 1));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightRed"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(255, 0, 0, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color(1.2f, 0f, 0f));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightWhite"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].color = new Color32(255, 255, 255, 255);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color(1f, 1f, 1f));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("LightCheckpoint"))
			{
				ground[i].shader = ModPartManagment._shaderLibrary[0];
				ground[i].SetFloat("_Mode", 2f);
				ground[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
				ground[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
				ground[i].SetInt("_ZWrite", 0);
				ground[i].DisableKeyword("_ALPHATEST_ON");
				ground[i].EnableKeyword("_ALPHABLEND_ON");
				ground[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
				ground[i].renderQueue = 3000;
				// Alpha 35 of 255 leaves the surface about 0.14 opaque, so the checkpoint shows
				// mostly as its emission of up to 3 per channel.
				ground[i].color = new Color32(0, 0, 0, 35);
				ground[i].SetFloat("_Metallic", 1);
				ground[i].SetFloat("_Glossiness", 1);
				ground[i].EnableKeyword("_EMISSION");
				ground[i].SetColor("_EmissionColor", new Color(2.6f, 3f, 2.4f, 1));
				ground[i].SetFloat("_SpecularHighlights", 0);
				ground[i].SetFloat("_GlossyReflections", 0);
			}
			else if (ground[i].name.Contains("Minimap"))
			{
                // MinimapMaterial edits the same instance and returns it, so this assignment
                // leaves the array entry unchanged.
                ground[i] = MinimapMaterial(ground[i]);
			}
		}

		// Setup Skybox
		Material skyMaterial = new Material(Shader.Find("Skybox/Cubemap"));
        skyMaterial.SetTexture("_Tex", ( Cubemap ) ModPartManagment._coreBundle.LoadAsset<Cubemap> ( "C07_skyboxMat_cubemap" ));
		// A tint of 128 per channel is about 0.5, which this shader treats as neutral, leaving the
		// cubemap colors unchanged.
		skyMaterial.SetColor("_Tint", new Color32(128, 128, 128, 128));
		skyMaterial.SetFloat("_Exposure", 1f);
		skyMaterial.SetFloat("_Rotation", 0);
		RenderSettings.ambientIntensity = 1;
		RenderSettings.skybox = skyMaterial;		

	}

    /// <summary>
    /// Only "raceC07" has a restyle; any other name still sets _refreshCruiseTargetsOnce, so
    /// callers get the same signal either way.
    /// </summary>
    public static void SelectTrack ( string TrackName ) {
		if ( TrackName == "raceC07" )
			District72 ( );

		_refreshCruiseTargetsOnce = true;
	}

    /// <summary>
    /// Applies the transparent setup shared with the Guide branch at half alpha (128 of 255), with
    /// grey emission and no metalness, and returns the same material it was given.
    /// </summary>
    private static Material MinimapMaterial(Material material) {
		material.shader = ModPartManagment._shaderLibrary[0];
		material.SetFloat("_Mode", 2f);
		material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
		material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
		material.SetInt("_ZWrite", 0);
		material.DisableKeyword("_ALPHATEST_ON");
		material.EnableKeyword("_ALPHABLEND_ON");
		material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		material.renderQueue = 3000;
		material.color = new Color32(255, 255, 255, 128);
		material.SetFloat("_Metallic", 0);
		material.SetFloat("_Glossiness", 0.5f);
		material.EnableKeyword("_EMISSION");
		material.SetColor("_EmissionColor", new Color(0.5f, 0.5f, 0.5f));
		material.SetFloat("_SpecularHighlights", 0);
		material.SetFloat("_GlossyReflections", 0);
		return material;
	}

	public static void GenerateModTracklist ( ) {
	}
}
