/*
 * Paints a vehicle's materials from a packed colour-code string and sets up neon trail renderers.
 * SetCM1mat or SetHyperMatRainbow picks the renderer and sets _skining. Start caches the
 * brightness flag and the renderer's material array, then starts the refresh coroutine by name.
 * Each refreshColor variant parses _buildingData._colorCode into five RGB triples and styles each
 * material by a tag in its name, one material per frame. It then writes the array back to the
 * renderer and clears the shared refresh flags after a second. Static helpers set up trails, look
 * up brightness per machine and convert between RGB and HSV.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class colorChanger : MonoBehaviour
{
    /// <summary>
    /// Body material and its level-of-detail versions, which SetCM1mat places into a fixed six-slot
    /// array for the non-skinned renderer.
    /// </summary>
    public Material CM1_body_mat;
    public Material CM1_LOD_body_mat;
    public Material CM1_LOD2_body_mat;
    public Material CM1_LOD3_body_mat;
    public Material CM1_LOD4_body_mat;

    /// <summary>
    /// Cached once in Start from getIsBrighter(); picks the emission multiplier for "color5"
    /// materials, so a later machine change has no effect until Start runs again.
    /// </summary>
    private bool _brighter;

    /// <summary>
    /// Switches to the plain Renderer path (_skining false), so Start and the refresh coroutines
    /// read and write _renderer2. Run it before Start so _renderer2 is set.
    /// </summary>
    public  void SetCM1mat(){
        _skining=false;
        _renderer2=_GameObject.GetComponent<Renderer>();
        _defaultMaterials=new Material[6];
        _defaultMaterials[0]=CM1_body_mat;
        _defaultMaterials[1]=CM1_LOD_body_mat;
        _defaultMaterials[2]=CM1_LOD2_body_mat;
        _defaultMaterials[3]=CM1_LOD3_body_mat;
        _defaultMaterials[4]=CM1_LOD4_body_mat;
        // Slot 5 reuses the first LOD material, so the array holds six entries from five fields.
        _defaultMaterials[5]=CM1_LOD_body_mat;
        ((Renderer)_renderer2).materials=_defaultMaterials;
    }
    /// <summary>
    /// Gives a trail a 2.3 to 0.1 width taper and a fixed purple tint on the shared neon material.
    /// tempObj must carry a TrailRenderer, or the first property access fails.
    /// </summary>
    public static void SetMyTrailColor(GameObject tempObj){
        TrailRenderer lRend = null;
        lRend = tempObj.GetComponent<TrailRenderer>();
        lRend.startWidth = 2.3f;
        lRend.endWidth = 0.1f;
        lRend.material = commonVariables._instance2._myNeonTrailMaterial;
        // Tints the material before the three-slot array is built, so both copies of
        // lRend.material in slots 0 and 1 carry this colour. Slot 2 takes _myNeonTrailMaterial2
        // untinted.
        lRend.material.color = new Color(0.8f, 0.2f, 0.9f, 1f);
        ((Renderer)lRend).materials= new Material[3]{
            lRend.material,
            lRend.material,
            commonVariables._instance2._myNeonTrailMaterial2
        };
    }
    /// <summary>
    /// Styles a trail from the global neon colour code. Only the first of the five parsed RGB
    /// groups reaches the material. The start width is 4.3 here, against 2.3 in SetMyTrailColor.
    /// </summary>
    public static void SetGoneNeonTrailColor(TrailRenderer lRend){
        float[] colorCodeR1= new float[5];
        float[] colorCodeG1= new float[5];
        float[] colorCodeB1= new float[5];
        string colorcodeLog1="";
        if(colorcodeLog1 == commonVariables.getNeonTrailColor())
            return;
        for(int p=0;p<5;p++)
        {
            // Each 9-character group is three 3-digit channels divided by 100: group 0 "100050000"
            // gives R=1.00, G=0.50, B=0.00. The code needs at least 45 digit characters, or
            // Substring or float.Parse throws.
            colorCodeR1[p] = (float.Parse(commonVariables.getNeonTrailColor().Substring(p*9,3)))/100.0f;
            colorCodeG1[p] = (float.Parse(commonVariables.getNeonTrailColor().Substring(p*9+3,3)))/100.0f;
            colorCodeB1[p]= (float.Parse(commonVariables.getNeonTrailColor().Substring(p*9+6,3)))/100.0f;
        }
        lRend.startWidth = 4.3f;
        lRend.endWidth = 0.1f;
        lRend.material = commonVariables._instance2._myNeonTrailMaterial;
        lRend.material.color = new Color(0.8f, 0.2f, 0.9f, 1f);
        // Replaces the purple set on the previous line, so the final tint is colour group 0.
        lRend.material.color = new Color(colorCodeR1[0], colorCodeG1[0],colorCodeB1[0],1f);
        ((Renderer)lRend).materials= new Material[3]{
            lRend.material,
            lRend.material,
            commonVariables._instance2._myNeonTrailMaterial
        };
    }
    /// <summary>
    /// Returns true only for ids 2, 3, 12 and 13. Unlike the parameterless overload, this one does
    /// not read the selected machine.
    /// </summary>
    public static bool getIsBrighter(int id){
        if(id==2 || id==3 || id==12 || id==13){
            return true;
        }else{
            return false;
        }
        

    }
    /// <summary>
    /// Maps commonVariables._cv_selectedMachine to the brightness flag. Indices 0 to 40 are listed
    /// explicitly, and any other value, negative or above 40, falls through to false.
    /// </summary>
    public static bool getIsBrighter(){
        switch(commonVariables._cv_selectedMachine){
            case 0:
            case 2:
            case 4:
            case 10:
            case 11:
            case 14:
            case 15:
            case 16:
            case 18:
            case 20:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
            case 40:
                return true;
            case 1:
            case 3:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 12:
            case 13:
            case 17:
            case 19:
            case 21:   
                return false;     
        }
        // Reached for any selected machine not listed in the switch.
        return false;
    }


    /// <summary>
    /// Runs only in debug rainbow mode. It takes the SkinnedMeshRenderer's materials, switches to
    /// the skinned path (_skining true) and gives slots 1 to 5 a hue-stepped glossy finish.
    /// </summary>
    public  void SetHyperMatRainbow()
    {
       if(!commonVariables._debugRainbowMode){
            return;
        }
        _renderer = _GameObject.GetComponent<SkinnedMeshRenderer>();
        _skining=true;
        _defaultMaterials =((Renderer)_renderer).materials;
        // Starts at 1, so slot 0 keeps its colour. The renderer needs at least six materials, or
        // indexing throws.
        for (int i = 1; i < 6; i+= 1)
        {
            _defaultMaterials[i].SetFloat("_Metallic", 0.55f);
            _defaultMaterials[i].SetFloat("_Glossiness", 1f);
            _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
            _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
            // Stepped sine/cosine tint: i=1 gives about (0.30, 0.96, 0.72) and i=5 gives about
            // (1.00, 0.07, 0.38). The array is not assigned back to the renderer here.
            _defaultMaterials[i].color = new Color(Mathf.Sin(0.3f * i), Mathf.Cos(0.3f * i), Mathf.Sin(0.3f * i + 0.5f));
        }

    }

    /// <summary>
    /// Selects the renderer that Start and every refresh coroutine use: _renderer (skinned) when
    /// true, _renderer2 otherwise.
    /// </summary>
    public bool _skining;
    public int objectId;
    private float dominantHue = -1f;
	void Start () {
        // Records the instance id of the target object, not of this component.
        objectId=_GameObject.GetInstanceID();
        _defaultMaterials = new Material[6];
        
        
        // Brightness is fixed here, before any refresh coroutine runs, so every "color5" emission
        // in this object's lifetime uses the same factor.
        _brighter= getIsBrighter();
        // Loads the working array from whichever renderer _skining selects. That renderer must be
        // assigned before Start, or this line fails.
        if(_skining)
            _defaultMaterials= ((Renderer)_renderer).materials;
        else
            _defaultMaterials= ((Renderer)_renderer2).materials;
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("refreshColor");

    }

    /// <summary>
    /// Matte finish: after its branch, every material has specular highlights and glossy
    /// reflections turned off, and "color1" gets zero glossiness.
    /// </summary>
    IEnumerator refreshColorMatte()
    {
        // An unchanged code skips all work, but it still clears both refresh flags so callers are
        // not left waiting.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        for (int p = 0; p < 5; p++)
        {
            _colorCodeR[p] = (float.Parse(_buildingData._colorCode.Substring(p*9,3)))/100.0f;
            _colorCodeG[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+3,3)))/100.0f;
            _colorCodeB[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+6,3)))/100.0f;
        }
        // Name tags are checked in order color1 to color5, then JKR, then TRSP, and the first
        // match wins. A name holding two tags gets only the earlier one's style, and a name with
        // none is left untouched apart from the shared lines after the branches.
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            Material mat = _defaultMaterials[i];
            if (mat.name.IndexOf("color1") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 0f);
                mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (mat.name.IndexOf("color2") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (mat.name.IndexOf("color3") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 0.85f);
                mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (mat.name.IndexOf("color4") >= 0)
            {
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0.438f);
                mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (mat.name.IndexOf("color5") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 0f);
                mat.SetFloat("_GlossyReflections", 0f);
                mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // Emission is the base colour scaled by 1.8 for bright machines, or 1.2 otherwise:
                // R=0.5 becomes 0.9 or 0.6. A channel of 1.00 becomes 1.8, above the normal 0 to 1
                // range.
                if (_brighter)
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                else
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
            }
            else if (mat.name.IndexOf("JKR") >= 0)
            {
                mat.color = new Color(1f, 0.2f, 0.2f);
                mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (mat.name.IndexOf("TRSP") >= 0)
            {
                mat.color = new Color(0f, 0f, 0f, 0.5f);
                mat.SetColor("_EmissionColor", new Color(0f, 0f, 0f));
            }
            mat.SetFloat("_SpecularHighlights", 0f);
            mat.SetFloat("_GlossyReflections", 0f);
            // Yields once per material, so a six-material body takes six frames to recolour.
            yield return null;
        }
        // Writes the edited array back to the renderer chosen by _skining, after every material
        // has been styled.
        if (_skining)
            ((Renderer)_renderer).materials = _defaultMaterials;
        else
            ((Renderer)_renderer2).materials = _defaultMaterials;
        // Starts the light effect only when _currentPlace is 1, _myNumber is 0, debug race mode is
        // off and _cv_raceStatus is below 2.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            StartCoroutine("lightEmittion");
        // In always-repaint mode the coroutine ends here without clearing _colorRefreshSw or
        // _refreshColorOnce, so both keep the values they had.
        if (commonVariables._alwaysRepaintMode)
            yield break;
        // Clears both flags only after a one-second delay following the write-back.
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;
    }

    /// <summary>
    /// Gloss finish: "color1" gets 0.98 glossiness. Specular highlights and reflections are not
    /// reset per material, so only "color5" has them set, to zero, and other materials keep their
    /// existing values.
    /// </summary>
    IEnumerator refreshColorGloss()
    {
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        for (int p = 0; p < 5; p++)
        {
            _colorCodeR[p] = (float.Parse(_buildingData._colorCode.Substring(p*9,3)))/100.0f;
            _colorCodeG[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+3,3)))/100.0f;
            _colorCodeB[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+6,3)))/100.0f;
        }
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            Material mat = _defaultMaterials[i];
            if (mat.name.IndexOf("color1") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 0.98f);
                mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (mat.name.IndexOf("color2") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (mat.name.IndexOf("color3") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 0.85f);
                mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (mat.name.IndexOf("color4") >= 0)
            {
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0.438f);
                mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (mat.name.IndexOf("color5") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 0f);
                mat.SetFloat("_GlossyReflections", 0f);
                mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                if (_brighter)
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                else
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
            }
            else if (mat.name.IndexOf("JKR") >= 0)
            {
                mat.color = new Color(1f, 0.2f, 0.2f);
                mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (mat.name.IndexOf("TRSP") >= 0)
            {
                mat.color = new Color(0f, 0f, 0f, 0.5f);
                mat.SetColor("_EmissionColor", new Color(0f, 0f, 0f));
            }
            // One material per frame, as in the matte variant.
            yield return null;
        }
        if (_skining)
            ((Renderer)_renderer).materials = _defaultMaterials;
        else
            ((Renderer)_renderer2).materials = _defaultMaterials;
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            StartCoroutine("lightEmittion");
        if (commonVariables._alwaysRepaintMode)
            yield break;
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;
    }

    /// <summary>
    /// Shiny finish: "color1" to "color4" turn specular highlights and glossy reflections on, while
    /// "color5" turns them off.
    /// </summary>
    IEnumerator refreshColorShiny()
    {
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        for (int p = 0; p < 5; p++)
        {
            _colorCodeR[p] = (float.Parse(_buildingData._colorCode.Substring(p*9,3)))/100.0f;
            _colorCodeG[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+3,3)))/100.0f;
            _colorCodeB[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+6,3)))/100.0f;
        }
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            Material mat = _defaultMaterials[i];
            if (mat.name.IndexOf("color1") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 0.98f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (mat.name.IndexOf("color2") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (mat.name.IndexOf("color3") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 0.85f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (mat.name.IndexOf("color4") >= 0)
            {
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0.438f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (mat.name.IndexOf("color5") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 0f);
                mat.SetFloat("_GlossyReflections", 0f);
                mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                if (_brighter)
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                else
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
            }
            else if (mat.name.IndexOf("JKR") >= 0)
            {
                mat.color = new Color(1f, 0.2f, 0.2f);
                mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (mat.name.IndexOf("TRSP") >= 0)
            {
                mat.color = new Color(0f, 0f, 0f, 0.5f);
                mat.SetColor("_EmissionColor", new Color(0f, 0f, 0f));
            }
            yield return null;
        }
        if (_skining)
            ((Renderer)_renderer).materials = _defaultMaterials;
        else
            ((Renderer)_renderer2).materials = _defaultMaterials;
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            StartCoroutine("lightEmittion");
        if (commonVariables._alwaysRepaintMode)
            yield break;
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;
    }

    /// <summary>
    /// Shiny styling plus a semi-transparent "TRSP" material: alpha 0.8 and Standard-shader fade
    /// blending.
    /// </summary>
    IEnumerator refreshColorTransparent()
    {
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        for (int p = 0; p < 5; p++)
        {
            _colorCodeR[p] = (float.Parse(_buildingData._colorCode.Substring(p*9,3)))/100.0f;
            _colorCodeG[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+3,3)))/100.0f;
            _colorCodeB[p] = (float.Parse(_buildingData._colorCode.Substring(p*9+6,3)))/100.0f;
        }
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            Material mat = _defaultMaterials[i];
            if (mat.name.IndexOf("color1") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 0.98f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (mat.name.IndexOf("color2") >= 0)
            {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (mat.name.IndexOf("color3") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 0.85f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (mat.name.IndexOf("color4") >= 0)
            {
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0.438f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (mat.name.IndexOf("color5") >= 0)
            {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 0f);
                mat.SetFloat("_GlossyReflections", 0f);
                mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                if (_brighter)
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                else
                    mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
            }
            else if (mat.name.IndexOf("JKR") >= 0)
            {
                mat.color = new Color(1f, 0.2f, 0.2f);
                mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (mat.name.IndexOf("TRSP") >= 0)
            {
                mat.color = new Color(0f, 0f, 0f, 0.8f);
                mat.SetFloat("_SpecularHighlights", 1f);
                mat.SetFloat("_GlossyReflections", 1f);
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                // Standard-shader mode 2 is Fade. Blending source alpha with one minus source
                // alpha, with depth writes off and only _ALPHABLEND_ON enabled, lets the 0.8 alpha
                // show through.
                mat.SetFloat("_Mode", 2f);
                mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                mat.SetInt("_ZWrite", 0);
                mat.DisableKeyword("_ALPHATEST_ON");
                mat.EnableKeyword("_ALPHABLEND_ON");
                mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            }
            yield return null;
        }
        if (_skining)
            ((Renderer)_renderer).materials = _defaultMaterials;
        else
            ((Renderer)_renderer2).materials = _defaultMaterials;
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            StartCoroutine("lightEmittion");
        if (commonVariables._alwaysRepaintMode)
            yield break;
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;
    }
    
    /// <summary>
    /// Converts RGB to (hue in degrees, saturation, value). For inputs in 0 to 1, hue lies in [0,
    /// 360) and saturation and value lie in 0 to 1. Example: (1, 0.5, 0) gives max 1, min 0, delta
    /// 1, red branch h = 60*0.5 = 30, s = 1, v = 1, so (30, 1, 1).
    /// </summary>
    public static Vector3 RGBtoHSV(float r, float g, float b)
    {
        float maxColor = Mathf.Max(r, g, b);
        float minColor = Mathf.Min(r, g, b);
        float delta = maxColor - minColor;

        float h = 0f, s, v;

        v = maxColor;
        // A grey input (delta 0) has no defined hue and is given hue 0, which also avoids dividing
        // by zero below.
        if (delta == 0)
            h = 0;
        else if (maxColor == r)
        {
            h = 60 * ((g - b) / delta);
            // With red largest and g < b the raw hue is negative: (1, 0, 0.5) gives 60*(-0.5) =
            // -30, and adding 360 gives 330.
            if (g < b)
                h += 360;
        }
        else if (maxColor == g)
            h = 60 * ((b - r) / delta + 2);
        else if (maxColor == b)
            h = 60 * ((r - g) / delta + 4);

        // Black (max 0) gets saturation 0 instead of dividing by zero.
        if (maxColor > 0)
            s = 1 - 1 * (minColor / maxColor);
        else
            s = 0;

        return new Vector3(h, s, v);
    }

    /// <summary>
    /// Inverse of RGBtoHSV with hue in degrees: hi is the 60-degree sector and f is the position
    /// inside it. Example: (30, 1, 1) gives hi 0, f 0.5, p 0, t 0.5, so Color(1, 0.5, 0).
    /// </summary>
    public static Color HSVtoRGB(float hue, float saturation, float value)
    {
        // Hue 360 wraps to sector 0 through the modulo. A negative hue makes hi negative, since C#
        // % keeps the sign, and that value lands in the final else branch.
        int hi = (int)(Mathf.Floor(hue / 60)) % 6;
        float f = (hue / 60) - Mathf.Floor(hue / 60);

        float p = value * (1 - saturation);
        float q = value * (1 - f * saturation);
        float t = value * (1 - (1 - f) * saturation);

        if (hi == 0)
            return new Color(value, t, p);
        else if (hi == 1)
            return new Color(q, value, p);
        else if (hi == 2)
            return new Color(p, value, t);
        else if (hi == 3)
            return new Color(p, q, value);
        else if (hi == 4)
            return new Color(t, p, value);
        else
            return new Color(value, p, q);
    }
        
}
