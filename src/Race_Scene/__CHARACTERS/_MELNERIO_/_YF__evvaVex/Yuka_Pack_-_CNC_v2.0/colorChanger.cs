/*
 * Recolours a character's materials from a packed colour-code string, spreading the work over
 * several frames. Each of the three coroutines follows the same path. It leaves early if the code
 * matches the value in _colorcodeLog. Otherwise it parses five RGB groups into the shared
 * _colorCodeR/G/B arrays and tunes each material in _defaultMaterials by the tag found in its
 * name. It then assigns the array to one of two renderers and may start lightEmittion. Last, it
 * clears the _refreshColorOnce and _status._colorRefreshSw flags, which the same coroutine sets
 * nowhere, so whatever starts it relies on them being reset here.
 */
using System.Collections;
using UnityEngine;

public partial class colorChanger : MonoBehaviour
{
    /// <summary>
    /// Coroutine that parses the colour code and applies it to the materials, one material per
    /// frame. Its CLTH branch darkens the group-3 colour by 0.9 and uses metallic 0.8 with zero
    /// gloss.
    /// </summary>
    private IEnumerator ReColored2()
    {
        // When the code has not changed, it clears both refresh flags at once and touches no
        // material, so the one-second wait at the end is skipped.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // The code must hold at least 45 digits: five groups of nine, each split into three
        // 3-digit channels divided by 100. For example, a group "100050025" gives R=1.0, G=0.5,
        // B=0.25. A shorter string makes Substring throw, and non-digit text makes float.Parse
        // throw. A channel like "150" gives 1.5, above the usual 0–1 range.
        for (int l = 0; l < 5; l++)
        {
            _colorCodeR[l] = float.Parse(_buildingData._colorCode.Substring(l * 9, 3)) / 100f;
            _colorCodeG[l] = float.Parse(_buildingData._colorCode.Substring(l * 9 + 3, 3)) / 100f;
            _colorCodeB[l] = float.Parse(_buildingData._colorCode.Substring(l * 9 + 6, 3)) / 100f;
        }
        // Branches are tested in order and the first tag found wins, so a name containing both
        // "color1" and "TRSP" gets only the color1 settings. IndexOf is a plain substring test, so
        // "color10" would also match "color1". Names with no tag are left unchanged.
        for (int k = 0; k < _defaultMaterials.Length; k++)
        {
            if (((Object)_defaultMaterials[k]).name.IndexOf("color1") >= 0)
            {
                // Each colorN tag takes colour group N-1 as its base colour and gets its own fixed
                // metallic and gloss values.
                _defaultMaterials[k].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.98f);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[k].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[k].SetFloat("_Glossiness", 1f);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.85f);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[k].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.438f);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[k].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[k].SetFloat("_Glossiness", 1f);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 0f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0f);
                _defaultMaterials[k].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // The emission is the group-5 colour scaled up by 1.8 when _brighter is set, or by
                // 1.2 otherwise. For example, a channel of 0.5 becomes 0.9 or 0.6.
                if (_brighter)
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("JKR") >= 0)
            {
                // JKR materials ignore the colour code entirely and always get the same fixed red
                // tint and red emission.
                _defaultMaterials[k].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[k].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("TRSP") >= 0)
            {
                // These calls switch a Standard-shader material to Transparent mode by hand: _Mode
                // 3, alpha blending, depth writes off and the premultiply keyword. Setting _Mode
                // alone would not change how the material renders without the blend, ZWrite and
                // keyword changes that follow.
                _defaultMaterials[k].SetFloat("_Mode", 3f);
                _defaultMaterials[k].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _defaultMaterials[k].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _defaultMaterials[k].SetInt("_ZWrite", 0);
                _defaultMaterials[k].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[k].DisableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[k].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                // Queue 3000 is Unity's Transparent queue, so these materials draw after opaque
                // geometry.
                _defaultMaterials[k].renderQueue = 3000;
                _defaultMaterials[k].SetFloat("_Metallic", 0.6f);
                _defaultMaterials[k].SetFloat("_Glossiness", 1f);
                // Transparent parts reuse colour group 2 at 0.7 alpha instead of a group of their
                // own.
                _defaultMaterials[k].SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1f);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("LCD") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0f);
                _defaultMaterials[k].SetFloat("_Glossiness", 1f);
                // LCD materials take colour group 3 dimmed to 35 percent, so a channel of 1.0
                // becomes 0.35. Metallic and glossy reflections are both off.
                _defaultMaterials[k].SetColor("_Color", new Color(_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0f);
            }
            else if (((Object)_defaultMaterials[k]).name.IndexOf("CLTH") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[k].SetFloat("_Glossiness", 0f);
                // Cloth takes colour group 4 darkened to 90 percent, so 0.8 becomes 0.72, and has
                // no specular or reflections.
                _defaultMaterials[k].SetColor("_Color", new Color(_colorCodeR[3] * 0.9f, _colorCodeG[3] * 0.9f, _colorCodeB[3] * 0.9f));
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 0f);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0f);
            }
            // Yielding after every material, tagged or not, means the loop takes one frame per
            // entry in _defaultMaterials.
            yield return null;
        }
        // The edited array is assigned to _renderer when _skining is true and to _renderer2
        // otherwise. The other renderer's materials are not assigned here.
        if (_skining)
        {
            ((Renderer)_renderer).materials = _defaultMaterials;
        }
        else
        {
            ((Renderer)_renderer2).materials = _defaultMaterials;
        }
        // lightEmittion is started only if all four race-state checks pass. Otherwise this
        // coroutine only recolours.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            // StartCoroutine with a string finds the coroutine method by name on this behaviour
            // when it runs. Renaming lightEmittion without changing this string breaks the call at
            // runtime, not at compile time.
            StartCoroutine("lightEmittion");
        }
        // In always-repaint mode both flags stay set when this coroutine ends.
        if (!commonVariables._alwaysRepaintMode)
        {
            // WaitForSeconds uses scaled game time, so with Time.timeScale at 0 the flags are
            // never cleared and the refresh stays marked as running.
            yield return new WaitForSeconds(1f);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }

    /// <summary>
    /// Coroutine with the same steps and numbers as ReColored2, except that its CLTH branch applies
    /// the group-4 colour at full strength, with no 0.9 darkening.
    /// </summary>
    private IEnumerator ReColoredForStart()
    {
        // An unchanged code clears both flags right away and exits without changing any material.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // Same 45-digit layout as above: group j starts at index j*9, and its channels sit at
        // offsets 0, 3 and 6.
        for (int j = 0; j < 5; j++)
        {
            _colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9, 3)) / 100f;
            _colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100f;
            _colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100f;
        }
        for (int i = 0; i < _defaultMaterials.Length; i++)
        {
            // The tag order matters here too: colorN tags are checked before JKR, TRSP, LCD and
            // CLTH, and the first match decides the settings.
            if (((Object)_defaultMaterials[i]).name.IndexOf("color1") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[i].SetFloat("_Glossiness", 0.98f);
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[i].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.55f);
                _defaultMaterials[i].SetFloat("_Glossiness", 1f);
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[i].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[i].SetFloat("_Glossiness", 0.85f);
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[i].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[i].SetFloat("_Glossiness", 0.438f);
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
                _defaultMaterials[i].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.7f);
                _defaultMaterials[i].SetFloat("_Glossiness", 1f);
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 0f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 0f);
                _defaultMaterials[i].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // The emission scale follows _brighter, so the same code can give two different
                // glow strengths.
                if (_brighter)
                {
                    _defaultMaterials[i].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[i].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("JKR") >= 0)
            {
                _defaultMaterials[i].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[i].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("TRSP") >= 0)
            {
                // Same hand-made switch to Transparent mode as in ReColored2, with alpha 0.7 on
                // colour group 2.
                _defaultMaterials[i].SetFloat("_Mode", 3f);
                _defaultMaterials[i].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                _defaultMaterials[i].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                _defaultMaterials[i].SetInt("_ZWrite", 0);
                _defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[i].DisableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[i].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                _defaultMaterials[i].renderQueue = 3000;
                _defaultMaterials[i].SetFloat("_Metallic", 0.6f);
                _defaultMaterials[i].SetFloat("_Glossiness", 1f);
                _defaultMaterials[i].SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 1f);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("LCD") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0f);
                _defaultMaterials[i].SetFloat("_Glossiness", 1f);
                // The LCD colour is group 3 at 35 percent, as in the other coroutines.
                _defaultMaterials[i].SetColor("_Color", new Color(_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 1f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 0f);
            }
            else if (((Object)_defaultMaterials[i]).name.IndexOf("CLTH") >= 0)
            {
                _defaultMaterials[i].SetFloat("_Metallic", 0.8f);
                _defaultMaterials[i].SetFloat("_Glossiness", 0f);
                // Unlike ReColored2, cloth here gets the group-4 colour unscaled.
                _defaultMaterials[i].SetColor("_Color", new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));
                _defaultMaterials[i].SetFloat("_SpecularHighlights", 0f);
                _defaultMaterials[i].SetFloat("_GlossyReflections", 0f);
            }
            // One frame per material, so a model with many materials takes that many frames before
            // the renderer is updated.
            yield return null;
        }
        // Until this assignment runs, the renderer has not been given the edited array.
        if (_skining)
        {
            ((Renderer)_renderer).materials = _defaultMaterials;
        }
        else
        {
            ((Renderer)_renderer2).materials = _defaultMaterials;
        }
        // Same condition for starting lightEmittion as in the other two coroutines.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }
        // The flags are cleared one second of game time after the materials are assigned, unless
        // always-repaint mode is on.
        if (!commonVariables._alwaysRepaintMode)
        {
            yield return new WaitForSeconds(1f);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }

    /// <summary>
    /// Third variant of the recolouring coroutine. It reads each material and its name once per
    /// pass, and its cloth branch uses metallic 0.5 and gloss 0.5 with the group-4 colour at full
    /// strength.
    /// </summary>
    private IEnumerator ReColored3()
    {
        // With an unchanged code it stops before parsing, so no material is edited and no renderer
        // is reassigned.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // Fills the shared colour arrays for all five groups before any material is touched. The
        // material branches read from these arrays.
        for (int n = 0; n < 5; n++)
        {
            _colorCodeR[n] = float.Parse(_buildingData._colorCode.Substring(n * 9, 3)) / 100f;
            _colorCodeG[n] = float.Parse(_buildingData._colorCode.Substring(n * 9 + 3, 3)) / 100f;
            _colorCodeB[n] = float.Parse(_buildingData._colorCode.Substring(n * 9 + 6, 3)) / 100f;
        }
        for (int m = 0; m < _defaultMaterials.Length; m++)
        {
            // Caching the material and its name avoids reading the name property again for each
            // tag test down the else-if chain.
            Material material = _defaultMaterials[m];
            string materialName = ((Object)material).name;
            if (materialName.IndexOf("color1") >= 0)
            {
                material.SetFloat("_Metallic", 0.55f);
                material.SetFloat("_Glossiness", 0.98f);
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 1f);
                material.color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (materialName.IndexOf("color2") >= 0)
            {
                material.SetFloat("_Metallic", 0.55f);
                material.SetFloat("_Glossiness", 1f);
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 1f);
                material.color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (materialName.IndexOf("color3") >= 0)
            {
                material.SetFloat("_Metallic", 0.7f);
                material.SetFloat("_Glossiness", 0.85f);
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 1f);
                material.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (materialName.IndexOf("color4") >= 0)
            {
                material.SetFloat("_Metallic", 0.8f);
                material.SetFloat("_Glossiness", 0.438f);
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 1f);
                material.color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (materialName.IndexOf("color5") >= 0)
            {
                material.SetFloat("_Metallic", 0.7f);
                material.SetFloat("_Glossiness", 1f);
                material.SetFloat("_SpecularHighlights", 0f);
                material.SetFloat("_GlossyReflections", 0f);
                material.color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // A single factor replaces the if/else in the other variants: 1.8 when _brighter,
                // 1.2 otherwise. For example, 0.4 becomes 0.72 or 0.48.
                float emission = _brighter ? 1.8f : 1.2f;
                material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * emission, _colorCodeG[4] * emission, _colorCodeB[4] * emission));
            }
            else if (materialName.IndexOf("JKR") >= 0)
            {
                material.color = new Color(1f, 0.2f, 0.2f);
                material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (materialName.IndexOf("TRSP") >= 0)
            {
                // Transparent setup that matches the other coroutines, so a change to one should
                // be made in all three to keep them consistent.
                material.SetFloat("_Mode", 3f);
                material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                material.SetInt("_ZWrite", 0);
                material.DisableKeyword("_ALPHATEST_ON");
                material.DisableKeyword("_ALPHABLEND_ON");
                material.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                material.renderQueue = 3000;
                material.SetFloat("_Metallic", 0.6f);
                material.SetFloat("_Glossiness", 1f);
                material.SetColor("_Color", new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0.7f));
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 1f);
            }
            else if (materialName.IndexOf("LCD") >= 0)
            {
                material.SetFloat("_Metallic", 0f);
                material.SetFloat("_Glossiness", 1f);
                material.SetColor("_Color", new Color(_colorCodeR[2] * 0.35f, _colorCodeG[2] * 0.35f, _colorCodeB[2] * 0.35f));
                material.SetFloat("_SpecularHighlights", 1f);
                material.SetFloat("_GlossyReflections", 0f);
            }
            else if (materialName.IndexOf("CLTH") >= 0)
            {
                // Cloth here is half metallic and half glossy, unlike the 0.8 and 0 of the other
                // two coroutines, with specular and reflections still off.
                material.SetFloat("_Metallic", 0.5f);
                material.SetFloat("_Glossiness", 0.5f);
                material.SetColor("_Color", new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]));
                material.SetFloat("_SpecularHighlights", 0f);
                material.SetFloat("_GlossyReflections", 0f);
            }
            // Spreads the work over frames, one material each.
            yield return null;
        }
        // The edited materials are applied in one assignment, only after every entry has been
        // processed.
        if (_skining)
        {
            ((Renderer)_renderer).materials = _defaultMaterials;
        }
        else
        {
            ((Renderer)_renderer2).materials = _defaultMaterials;
        }
        // Starts lightEmittion under the same race-state conditions as the other variants.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }
        // Outside always-repaint mode, the flags are reset after a one-second wait, so another
        // refresh can start.
        if (!commonVariables._alwaysRepaintMode)
        {
            yield return new WaitForSeconds(1f);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }
}
