/*
 * Repaints a model's materials from a five-colour code string, using four coroutine variants that
 * share one pipeline. Each variant stops at once if `_colorcodeLog` already equals
 * `_buildingData._colorCode`. Otherwise it parses the code into the shared `_colorCodeR/G/B`
 * arrays and walks `_defaultMaterials`, styling one material per frame by the substring in its
 * name. It then pushes the whole array onto one of two renderers and may start `lightEmittion`.
 * The variants differ only in how they set up materials whose name contains "TRSP". Each one ends
 * by clearing `_refreshColorOnce` and `_status._colorRefreshSw`, at once or after one second, and
 * those two flags mark a repaint as pending.
 */
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour
{
    /// <summary>
    /// Takes several frames, because it yields once per material and may wait one more second at
    /// the end, so it must be started with `StartCoroutine` rather than called directly. Its TRSP
    /// branch is the only one that also switches off the alpha-test and premultiply keywords.
    /// </summary>
    IEnumerator StartColorCo()
    {
        // When the code matches `_colorcodeLog`, nothing is parsed or repainted and only the
        // pending flags are cleared. No code in these coroutines writes `_colorcodeLog`.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // The code holds five 9-character groups, and each group is three 3-digit fields for R, G
        // and B, divided by 100. For example, a group "100050000" gives R=1.00, G=0.50 and B=0.00.
        // The string needs at least 45 characters, or `Substring` throws, and each field must
        // parse as a number. Field values run from 000 to 999, giving 0 to 9.99.
        for (int i = 0; i < 5; i++)
        {
            _colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 0, 3)) / 100;
            _colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100;
            _colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100;
        }
        // The if/else chain is tested in order color1 to color5, then JKR, then TRSP, and the
        // first substring found decides the style. A name matching none of them is left as it is,
        // but it still costs one frame.
        for (int j = 0; j < _defaultMaterials.Length; j++)
        {
            if (_defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                // Each colour slot keeps its own fixed Metallic and Glossiness pair. Only the
                // albedo colour comes from the code string.
                _defaultMaterials[j].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[j].SetFloat("_Glossiness", 0.98F);

                _defaultMaterials[j].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 1);
                // Slot colorN takes parsed group N-1, so color1 reads index 0.
                _defaultMaterials[j].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (_defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[j].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[j].SetFloat("_Glossiness", 1);

                _defaultMaterials[j].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[j].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (_defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[j].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[j].SetFloat("_Glossiness", 0.85f);

                _defaultMaterials[j].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[j].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (_defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[j].SetFloat("_Metallic", 0.8F);
                _defaultMaterials[j].SetFloat("_Glossiness", 0.438f);

                _defaultMaterials[j].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[j].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (_defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[j].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[j].SetFloat("_Glossiness", 1);

                _defaultMaterials[j].SetFloat("_SpecularHighlights", 0);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 0);
                _defaultMaterials[j].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // Emission is the fifth group scaled up, which can push it past 1 for a glow. With
                // R=0.50, `_brighter` gives 0.90 and the other path gives 0.60.
                if (_brighter)
                {
                    _defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[j].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (_defaultMaterials[j].name.IndexOf("JKR") >= 0)
            {
                // JKR materials ignore the code string and always get the same fixed red tint and
                // red emission.
                _defaultMaterials[j].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[j].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (_defaultMaterials[j].name.IndexOf("TRSP") >= 0)
            {
                // In the Standard shader, `_Mode` 3 is Transparent. With `_SrcBlend` and
                // `_DstBlend` both at 1 (One/One) the blend is additive, and `_ZWrite` 0 stops the
                // surface from writing depth.
                _defaultMaterials[j].SetFloat("_Mode", 3);
                _defaultMaterials[j].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[j].SetFloat("_Glossiness", 1);
                _defaultMaterials[j].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[j].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[j].SetFloat("_SrcBlend", 1f);
                _defaultMaterials[j].SetFloat("_DstBlend", 1f);
                _defaultMaterials[j].SetFloat("_ZWrite", 0);
                // Only alpha blending is left enabled, so the shader takes the plain blended path
                // rather than cutout or premultiplied.
                _defaultMaterials[j].DisableKeyword("_ALPHATEST_ON");
                _defaultMaterials[j].EnableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[j].DisableKeyword("_ALPHAPREMULTIPLY_ON");
                // TRSP borrows the second group's colour (index 1) and sets alpha to 0.
                _defaultMaterials[j].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0f);
            }
            // Yields after every material, so the repaint is spread over as many frames as there
            // are materials.
            yield return null;
        }
        // `_skining` picks which renderer gets the repainted array. The other renderer is not
        // touched.
        if (_skining)
        {
            _renderer.materials = _defaultMaterials;
        }
        else
        {
            _renderer2.materials = _defaultMaterials;
        }
        // `lightEmittion` is started by name, which lets a `StopCoroutine` call with the same
        // string end it. It starts only when all four of these checks hold: `_currentPlace` is 1,
        // `_status._myNumber` is 0, debug race mode is off and `_cv_raceStatus` is below 2.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }

        // With `_alwaysRepaintMode` on, the flags are never cleared here, so the repaint stays
        // marked as pending. Otherwise they are cleared one second after the renderer update.
        if (commonVariables._alwaysRepaintMode == false)
        {
            yield return new WaitForSeconds(1);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }



    /// <summary>
    /// Runs the same parse-and-style pipeline as `StartColorCo`, and uses j and k as its loop
    /// counters. In its TRSP branch Metallic is 1 and only the alpha-blend keyword is enabled, with
    /// no keyword switched off.
    /// </summary>
    IEnumerator StartColor2Co(int i)
    {
        // Same unchanged-code shortcut as the other variants: the flags are cleared and nothing is
        // repainted.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // Same 9-characters-per-group layout, so a code shorter than 45 characters throws here.
        for (int j = 0; j < 5; j++)
        {
            _colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 0, 3)) / 100;
            _colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100;
            _colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100;
        }
        // Every material goes through the same ordered name checks, and each costs one frame.
        for (int k = 0; k < _defaultMaterials.Length; k++)
        {
            if (_defaultMaterials[k].name.IndexOf("color1") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.98F);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.85f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.8F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.438f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 0);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0);
                _defaultMaterials[k].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                if (_brighter)
                {
                    // The 1.8 and 1.2 factors match the other variants, so `_brighter` has the
                    // same effect whichever coroutine runs.
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (_defaultMaterials[k].name.IndexOf("JKR") >= 0)
            {
                _defaultMaterials[k].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[k].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (_defaultMaterials[k].name.IndexOf("TRSP") >= 0)
            {
                // Additive transparent setup as in `StartColorCo`, but fully metallic.
                _defaultMaterials[k].SetFloat("_Mode", 3);
                _defaultMaterials[k].SetFloat("_Metallic", 1);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].SetFloat("_SrcBlend", 1);
                _defaultMaterials[k].SetFloat("_DstBlend", 1f);
                _defaultMaterials[k].SetFloat("_ZWrite", 0);
                // The alpha-test and premultiply keywords are left in whatever state the material
                // already has.
                _defaultMaterials[k].EnableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0f);
            }
            // One material per frame, so the repaint's length grows with
            // `_defaultMaterials.Length`.
            yield return null;
        }
        if (_skining)
        {
            // The same `_defaultMaterials` array is assigned whichever renderer is chosen.
            _renderer.materials = _defaultMaterials;
        }
        else
        {
            _renderer2.materials = _defaultMaterials;
        }
        // Same four-part condition as the other variants for starting `lightEmittion`.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }

        // The one-second wait delays the flag reset only. The materials are already on the
        // renderer by then.
        if (commonVariables._alwaysRepaintMode == false)
        {
            yield return new WaitForSeconds(1);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }

    /// <summary>
    /// Same pipeline again. In its TRSP branch the source blend factor is 0, depth writing is on,
    /// and no shader keyword is changed.
    /// </summary>
    IEnumerator StartColor3Co(int i)
    {
        // An unchanged code skips parsing, so the arrays keep their last values.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // A code field that isn't numeric makes `float.Parse` throw, which ends the coroutine
        // before any material is styled.
        for (int j = 0; j < 5; j++)
        {
            _colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 0, 3)) / 100;
            _colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100;
            _colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100;
        }
        // The `_defaultMaterials` entries are the same objects on every run, so anything set in an
        // earlier run stays unless a branch overwrites it.
        for (int k = 0; k < _defaultMaterials.Length; k++)
        {
            if (_defaultMaterials[k].name.IndexOf("color1") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.98F);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.85f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.8F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.438f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 0);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0);
                _defaultMaterials[k].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                if (_brighter)
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (_defaultMaterials[k].name.IndexOf("JKR") >= 0)
            {
                _defaultMaterials[k].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[k].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (_defaultMaterials[k].name.IndexOf("TRSP") >= 0)
            {
                // With `_SrcBlend` 0 (Zero) and `_DstBlend` 1 (One), the material adds nothing of
                // its own colour to what is behind it. `_ZWrite` 1 lets it write depth.
                _defaultMaterials[k].SetFloat("_Mode", 3);
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                // No keywords are touched here, so any blend keywords from an earlier variant's
                // run stay on this material.
                _defaultMaterials[k].SetFloat("_SrcBlend", 0f);
                _defaultMaterials[k].SetFloat("_DstBlend", 1f);
                _defaultMaterials[k].SetFloat("_ZWrite", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0f);
            }
            // The yield comes after every branch, including when no name matched.
            yield return null;
        }
        if (_skining)
        {
            _renderer.materials = _defaultMaterials;
        }
        else
        {
            _renderer2.materials = _defaultMaterials;
        }
        // `lightEmittion` starts only after the materials are on the renderer.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }

        // The flags stay set when `_alwaysRepaintMode` is true.
        if (commonVariables._alwaysRepaintMode == false)
        {
            yield return new WaitForSeconds(1);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }

    /// <summary>
    /// Same pipeline as the others. In its TRSP branch Metallic is 0 and only the alpha-blend
    /// keyword is enabled.
    /// </summary>
    IEnumerator StartColor4Co(int i)
    {
        // Clears both pending flags and ends without parsing when the code is unchanged.
        if (_colorcodeLog == _buildingData._colorCode)
        {
            _refreshColorOnce = false;
            _status._colorRefreshSw = false;
            yield break;
        }
        // Each field is three digits scaled by 1/100, so "025" gives 0.25.
        for (int j = 0; j < 5; j++)
        {
            _colorCodeR[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 0, 3)) / 100;
            _colorCodeG[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 3, 3)) / 100;
            _colorCodeB[j] = float.Parse(_buildingData._colorCode.Substring(j * 9 + 6, 3)) / 100;
        }
        // The name checks and styles for color1 to color5 and JKR are the same as in the other
        // three variants.
        for (int k = 0; k < _defaultMaterials.Length; k++)
        {
            if (_defaultMaterials[k].name.IndexOf("color1") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.98F);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[0], _colorCodeG[0], _colorCodeB[0]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color2") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.55F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color3") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.85f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color4") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.8F);
                _defaultMaterials[k].SetFloat("_Glossiness", 0.438f);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].color = new Color(_colorCodeR[3], _colorCodeG[3], _colorCodeB[3]);
            }
            else if (_defaultMaterials[k].name.IndexOf("color5") >= 0)
            {
                _defaultMaterials[k].SetFloat("_Metallic", 0.7F);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);

                _defaultMaterials[k].SetFloat("_SpecularHighlights", 0);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 0);
                _defaultMaterials[k].color = new Color(_colorCodeR[4], _colorCodeG[4], _colorCodeB[4]);
                // `_brighter` is read once per color5 material while the loop runs.
                if (_brighter)
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.8f, _colorCodeG[4] * 1.8f, _colorCodeB[4] * 1.8f));
                }
                else
                {
                    _defaultMaterials[k].SetColor("_EmissionColor", new Color(_colorCodeR[4] * 1.2f, _colorCodeG[4] * 1.2f, _colorCodeB[4] * 1.2f));
                }
            }
            else if (_defaultMaterials[k].name.IndexOf("JKR") >= 0)
            {
                _defaultMaterials[k].color = new Color(1f, 0.2f, 0.2f);
                _defaultMaterials[k].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
            }
            else if (_defaultMaterials[k].name.IndexOf("TRSP") >= 0)
            {
                // Transparent mode with additive One/One blending and depth writing off, like
                // `StartColorCo`, but non-metallic.
                _defaultMaterials[k].SetFloat("_Mode", 3);
                _defaultMaterials[k].SetFloat("_Metallic", 0f);
                _defaultMaterials[k].SetFloat("_Glossiness", 1);
                _defaultMaterials[k].SetFloat("_SpecularHighlights", 1);
                _defaultMaterials[k].SetFloat("_GlossyReflections", 1);
                _defaultMaterials[k].SetFloat("_SrcBlend", 1);
                _defaultMaterials[k].SetFloat("_DstBlend", 1f);
                _defaultMaterials[k].SetFloat("_ZWrite", 0);
                _defaultMaterials[k].EnableKeyword("_ALPHABLEND_ON");
                _defaultMaterials[k].color = new Color(_colorCodeR[1], _colorCodeG[1], _colorCodeB[1], 0f);
            }
            // Yielding here lets other scripts run between material updates.
            yield return null;
        }
        if (_skining)
        {
            _renderer.materials = _defaultMaterials;
        }
        else
        {
            _renderer2.materials = _defaultMaterials;
        }
        // Shares the start condition for `lightEmittion` with the other three variants.
        if (commonVariables._currentPlace == 1 && _status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
        {
            StartCoroutine("lightEmittion");
        }

        if (commonVariables._alwaysRepaintMode == false)
        {
            // After the one-second wait both flags are cleared together, which lets a later
            // refresh be triggered.
            yield return new WaitForSeconds(1);
            _status._colorRefreshSw = false;
            _refreshColorOnce = false;
        }
    }



}
