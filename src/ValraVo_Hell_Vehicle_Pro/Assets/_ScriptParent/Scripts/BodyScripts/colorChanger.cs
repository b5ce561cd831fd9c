/*
 * Two coroutines repaint a vehicle body's materials from the colour code string in
 * _buildingData._colorCode. Each one stops at once if that code equals _colorcodeLog. Otherwise it
 * parses five RGB slots from the string and walks _defaultMaterials one material per frame,
 * choosing shading settings by a tag in each material's name. It then assigns the array to
 * _renderer or _renderer2, may start lightEmittion, and, unless always-repaint mode is on, clears
 * _status._colorRefreshSw and _refreshColorOnce one second later. The two coroutines differ mainly
 * in how they handle CLTH materials.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {
    IEnumerator refreshColorOnce() {
        // When the code has not changed, both flags are cleared here at once, with no one-second
        // wait, and no material is touched.
        if (_colorcodeLog == _buildingData._colorCode) {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // The code holds five 9-character blocks, each made of three 3-digit channels that are
        // divided by 100. For example, the block "100050000" gives R 1.00, G 0.50 and B 0.00. The
        // string needs at least 45 characters. A shorter or non-numeric string makes Substring or
        // float.Parse throw, which ends the coroutine before the flags are cleared.
        for (int ii = 0; ii < 5; ii++) {
            _colorCodeR[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9,3))/100f;
            _colorCodeG[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9 + 3, 3)) / 100f;
            _colorCodeB[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9 + 6, 3)) / 100f;
        }
        // Tags are matched as substrings, and the first matching branch wins. A name that contains
        // both "color2" and "TRSP" therefore gets only the color2 settings. Materials that match
        // no tag are left as they are.
        for (int ii = 0;ii < _defaultMaterials.Length; ii++) {

            if (_defaultMaterials[ii].name.IndexOf("color1") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 0.98f);
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[ii].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }  else if (_defaultMaterials[ii].name.IndexOf("color2") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 1f);
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[ii].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);

            } else if (_defaultMaterials[ii].name.IndexOf("color3") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 0.85f);
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[ii].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            } else if (_defaultMaterials[ii].name.IndexOf("color4") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[ii].SetFloat("_Glossiness",0.438f);
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 1.0f);
                _defaultMaterials[ii].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            } else if (_defaultMaterials[ii].name.IndexOf("color5") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 1.0f);
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 0);
                _defaultMaterials[ii].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);

                // The slot 5 emission is the slot 5 base colour scaled by 1.8 when _brighter is
                // set and by 1.2 otherwise. A channel of 0.50 becomes 0.90 or 0.60.
                if (_brighter) {
                    _defaultMaterials[ii].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                } else {
                    _defaultMaterials[ii].SetColor("_EmissionColor", new Color(_colorCodeR[4]*1.2f, _colorCodeG[4]*1.2f, _colorCodeB[4]*1.2f));
                }
            } else if (_defaultMaterials[ii].name.IndexOf("JKR") >= 0) {
                // JKR materials get a fixed red colour and red emission, whatever the colour code
                // says.
                _defaultMaterials[ii].color = new Color(1.0f, 0.2f, 0.2f);
                _defaultMaterials[ii].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            } else if (_defaultMaterials[ii].name.IndexOf("TRSP") >= 0) {
                // TRSP switches the material to transparent blending: _Mode 3, source alpha with
                // one-minus-source-alpha, no depth writes, the premultiply keyword and render
                // queue 3000. It is tinted from slot 2 with alpha 0.7.
                _defaultMaterials[ii].SetFloat("_Mode",3);
                _defaultMaterials[ii].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _defaultMaterials[ii].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _defaultMaterials[ii].SetInt("_ZWrite",0);
                _defaultMaterials[ii].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[ii].DisableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[ii].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                _defaultMaterials[ii].renderQueue = 3000;
                _defaultMaterials[ii].SetFloat("_Metallic", 0.6f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 1f);
                _defaultMaterials[ii].SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 1.0f);
            } else if (_defaultMaterials[ii].name.IndexOf("LCD") >= 0) {
                _defaultMaterials[ii].SetFloat("_Metallic", 0.0f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 1f);
                // LCD takes the slot 3 colour darkened to 35%, so a channel of 1.00 becomes 0.35.
                // Its glossy reflections are turned off.
                _defaultMaterials[ii].SetColor("_Color", new Color(_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
                _defaultMaterials[ii].SetFloat("_SpecularHighlights", 1.0f);
                _defaultMaterials[ii].SetFloat("_GlossyReflections", 0.0f);
            } else if (_defaultMaterials[ii].name.IndexOf("CLTH") >= 0) {
                // CLTH swaps the shader to entry 3 of ModPartManagment._shaderLibrary. It then
                // resets blending to opaque (One/Zero, depth writes on, alpha keywords off), and
                // renderQueue -1 lets the shader pick its queue. The tint comes from slot 4 with
                // alpha 1.
                _defaultMaterials[ii].shader = ModPartManagment._shaderLibrary[3];
                _defaultMaterials[ii].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[ii].SetFloat("_Glossiness", 0f);
                _defaultMaterials[ii].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3], 1f);

                _defaultMaterials[ii].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                _defaultMaterials[ii].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                _defaultMaterials[ii].SetInt("_ZWrite", 1);
                _defaultMaterials[ii].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[ii].DisableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[ii].DisableKeyword("_ALPHAPREMULTIPLY_ON");
                _defaultMaterials[ii].renderQueue = -1;
            }
            // Yielding after each material spreads the work over several frames. The renderer only
            // receives the array after the loop ends.
            yield return null;
            
        }
        // _skining decides which renderer gets the updated array. Only one of the two renderers is
        // updated per run.
        if (_skining) {
            _renderer.materials = _defaultMaterials;
        } else {
            _renderer2.materials = _defaultMaterials;
        }
        // lightEmittion starts only when _currentPlace is 1, _status._myNumber is 0, debug race
        // mode is off and _cv_raceStatus is below 2. It is started by its string name, so a
        // coroutine with exactly that name must exist on this component.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
            StartCoroutine("lightEmittion");
        }
        // In always-repaint mode the coroutine ends here, so _colorRefreshSw and _refreshColorOnce
        // stay set.
        if (commonVariables._alwaysRepaintMode) {
            yield break;
        }
        // Otherwise both flags stay set for one more second after the renderer update and are then
        // cleared.
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;

    }
    /// <summary>
    /// This coroutine runs the same early exit, parse, per-material pass, renderer assignment and
    /// flag handling as refreshColorOnce. It works through a local mat reference, and its CLTH
    /// branch does less.
    /// </summary>
    IEnumerator refreshColorBasic() {
        // When the colour code is unchanged, the flags are cleared at once and nothing is
        // repainted.
        if (_colorcodeLog == _buildingData._colorCode) {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // The parse is the same: five 9-character blocks with three 3-digit channels each, divided
        // by 100, so "050050050" gives a grey of 0.5.
        for (int ii = 0; ii < 5; ii++) {
            _colorCodeR[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9, 3)) / 100f;
            _colorCodeG[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9 + 3, 3)) / 100f;
            _colorCodeB[ii] = float.Parse(_buildingData._colorCode.Substring(ii * 9 + 6, 3)) / 100f;
        }
        for (int ii = 0; ii < _defaultMaterials.Length; ii++) {
            Material mat = _defaultMaterials[ii];

            if (mat.name.IndexOf("color1") >= 0) {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 0.98f);
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 1.0f);
                mat.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            } else if (mat.name.IndexOf("color2") >= 0) {
                mat.SetFloat("_Metallic", 0.55f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 1.0f);
                mat.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            } else if (mat.name.IndexOf("color3") >= 0) {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 0.85f);
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 1.0f);
                mat.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            } else if (mat.name.IndexOf("color4") >= 0) {
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0.438f);
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 1.0f);
                mat.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            } else if (mat.name.IndexOf("color5") >= 0) {
                mat.SetFloat("_Metallic", 0.7f);
                mat.SetFloat("_Glossiness", 1.0f);
                mat.SetFloat("_SpecularHighlights", 0f);
                mat.SetFloat("_GlossyReflections", 0f);
                mat.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);

                // glow picks the emission factor, 1.8 when _brighter is set and 1.2 otherwise. A
                // slot 5 channel of 0.40 gives 0.72 or 0.48.
                float glow = _brighter ? 1.8f : 1.2f;
                mat.SetColor("_EmissionColor", new Color(_colorCodeR[4] * glow, _colorCodeG[4] * glow, _colorCodeB[4] * glow));
            } else if (mat.name.IndexOf("JKR") >= 0) {
                mat.color = new Color(1.0f, 0.2f, 0.2f);
                mat.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            } else if (mat.name.IndexOf("TRSP") >= 0) {
                // The transparent setup matches the TRSP branch of refreshColorOnce, with a slot 2
                // tint at alpha 0.7 and render queue 3000.
                mat.SetFloat("_Mode", 3);
                mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                mat.SetInt("_ZWrite", 0);
                mat.DisableKeyword("_ALPHATEST_ON");
                mat.DisableKeyword("_ALPHABLEND_ON");
                mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                mat.renderQueue = 3000;
                mat.SetFloat("_Metallic", 0.6f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 1.0f);
            } else if (mat.name.IndexOf("LCD") >= 0) {
                mat.SetFloat("_Metallic", 0.0f);
                mat.SetFloat("_Glossiness", 1f);
                mat.SetColor("_Color", new Color(_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
                mat.SetFloat("_SpecularHighlights", 1.0f);
                mat.SetFloat("_GlossyReflections", 0.0f);
            } else if (mat.name.IndexOf("CLTH") >= 0) {
                // This CLTH branch only swaps the shader, sets metallic and gloss, and writes
                // _Color from slot 4 with an alpha argument of 255. It leaves the blend state,
                // keywords and render queue as the material already had them.
                mat.shader = ModPartManagment._shaderLibrary[3];
                mat.SetFloat("_Metallic", 0.8f);
                mat.SetFloat("_Glossiness", 0f);
                mat.SetColor("_Color", new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3], 255f));
            }
            // One material is processed per frame, as in refreshColorOnce.
            yield return null;

        }
        // The finished array goes to _renderer when _skining is set and to _renderer2 otherwise.
        if (_skining) {
            _renderer.materials = _defaultMaterials;
        } else {
            _renderer2.materials = _defaultMaterials;
        }
        // The same four conditions on place, player number, debug mode and race status gate
        // lightEmittion here.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
            StartCoroutine("lightEmittion");
        }
        if (commonVariables._alwaysRepaintMode) {
            yield break;
        }
        // Outside always-repaint mode, both flags are cleared one second after the materials are
        // applied.
        yield return new WaitForSeconds(1f);
        _status._colorRefreshSw = false;
        _refreshColorOnce = false;
    }
}
