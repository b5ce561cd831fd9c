/*
 * Repaints the owner's default materials from a colour code held in _buildingData._colorCode, one
 * material per frame, and then hands the finished array to one of two renderers. Each nested
 * enumerator (dk, dl, dm, dn) is a Unity coroutine written out as an explicit state machine: an
 * int state selects where MoveNext resumes, and a current object holds what was last yielded. They
 * all read and write the same owner state: the _colorCodeR/G/B arrays, _defaultMaterials,
 * _renderer or _renderer2, and the flags _refreshColorOnce and _status._colorRefreshSw. The owner
 * reference field must be assigned before the first MoveNext. After the one-second wait the
 * enumerator clears both flags; the early exit for an unchanged code also clears them.
 */
using UnityEngine;
using System.Collections;
using System;

public partial class colorChanger : MonoBehaviour
{
    private sealed partial class dk : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
    {
        /// <summary>
        /// Each call does at most one unit of work, chosen by dul. State 0 parses the code and
        /// paints material 0, state 1 paints the next material, and state 2 runs after the
        /// one-second wait and clears the flags. With three materials, calls 1 to 3 paint, call 4
        /// assigns the renderer and yields the wait, and call 5 clears the flags and returns false.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            // dun is dereferenced on the first line of work, so it must be set before MoveNext
            // runs, or a NullReferenceException is thrown.
            colorChanger owner = dun;
            switch (dul)
            {
                case 0:
                    // dul is set to -1 before any work. If parsing or a material call throws, the
                    // enumerator is left in a state that the default branch ends on the next call.
                    dul = -1;
                    // When the stored code matches the current one, nothing is parsed, painted or
                    // assigned. Both flags are cleared and the coroutine ends on its first step.
                    if (owner._colorcodeLog == owner._buildingData._colorCode)
                    {
                        owner._refreshColorOnce = false;
                        owner._status._colorRefreshSw = false;
                        return false;
                    }
                    // The code is read as five 9-character groups, each holding three 3-digit R, G
                    // and B fields divided by 100. A group "100050000" gives R 1.00, G 0.50, B
                    // 0.00. Group 4 reads characters 36 to 44, so a string shorter than 45
                    // characters makes Substring throw ArgumentOutOfRangeException. A non-numeric
                    // field makes float.Parse throw FormatException.
                    for (int i = 0; i < 5; i++)
                    {
                        owner._colorCodeR[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        owner._colorCodeG[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        owner._colorCodeB[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    // duo starts at 0, and the break falls through to the material step in this
                    // same call, so material 0 is painted on the first MoveNext.
                    duo = 0;
                    break;
                case 1:
                    dul = -1;
                    // Resuming after a frame's yield moves on to the next material. The bounds
                    // check below decides whether it is painted or the loop has finished.
                    duo++;
                    break;
                case 2:
                    dul = -1;
                    // This is reached only on the call after the one-second WaitForSeconds yielded
                    // below. It ends the coroutine after clearing both refresh flags.
                    owner._status._colorRefreshSw = false;
                    owner._refreshColorOnce = false;
                    return false;
                default:
                    // Covers -1 (a step threw, or the coroutine already finished) and any
                    // unexpected value, so extra calls just return false.
                    return false;
            }

            // While duo is in range, one material is painted and the coroutine yields. An empty
            // _defaultMaterials array skips straight to the renderer assignment in the first call.
            if (duo < owner._defaultMaterials.Length)
            {
                Material material = owner._defaultMaterials[duo];
                // Names are tested with IndexOf in this order, and the first match wins. A name
                // such as "color10" takes the color1 branch. A material matching no test is left
                // unchanged but still costs one frame.
                if (material.name.IndexOf("color1") >= 0)
                {
                    // Standard-shader properties. color1 takes its tint from group 0 and has
                    // glossiness 0.98.
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 0.98f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    // The three-argument Color constructor gives alpha 1.
                    material.color = new Color(owner._colorCodeR[0], owner._colorCodeG[0], owner._colorCodeB[0]);
                }
                else if (material.name.IndexOf("color2") >= 0)
                {
                    // color2 is tinted from group 1, with full glossiness.
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1]);
                }
                else if (material.name.IndexOf("color3") >= 0)
                {
                    // color3 uses group 2, with higher metallic 0.7 and glossiness 0.85.
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 0.85f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[2], owner._colorCodeG[2], owner._colorCodeB[2]);
                }
                else if (material.name.IndexOf("color4") >= 0)
                {
                    // color4 uses group 3, with the highest metallic 0.8 and the lowest glossiness
                    // 0.438.
                    material.SetFloat("_Metallic", 0.8f);
                    material.SetFloat("_Glossiness", 0.438f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[3], owner._colorCodeG[3], owner._colorCodeB[3]);
                }
                else if (material.name.IndexOf("color5") >= 0)
                {
                    // color5 uses group 4 and turns specular highlights and glossy reflections
                    // off, then adds emission from the same colour.
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 0f);
                    material.SetFloat("_GlossyReflections", 0f);
                    material.color = new Color(owner._colorCodeR[4], owner._colorCodeG[4], owner._colorCodeB[4]);
                    // Emission is the group 4 colour scaled by 1.8 when _brighter is set, and by
                    // 1.2 otherwise. A channel of 0.50 becomes 0.90 or 0.60. A channel above about
                    // 0.56 exceeds 1.0 at the 1.8 scale.
                    if (owner._brighter)
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.8f, owner._colorCodeG[4] * 1.8f, owner._colorCodeB[4] * 1.8f));
                    }
                    else
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.2f, owner._colorCodeG[4] * 1.2f, owner._colorCodeB[4] * 1.2f));
                    }
                }
                else if (material.name.IndexOf("JKR") >= 0)
                {
                    // JKR materials ignore the colour code and always get a fixed red base and a
                    // red emission whose first channel is above 1.
                    material.color = new Color(1f, 0.2f, 0.2f);
                    material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                }
                else if (material.name.IndexOf("TRSP") >= 0)
                {
                    // TRSP materials are switched to _Mode 3 with additive blend factors (source
                    // 1, destination 1), depth writes off, and only the alpha-blend keyword
                    // enabled. The tint comes from group 1, the same group as color2.
                    material.SetFloat("_Mode", 3f);
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.SetFloat("_SrcBlend", 1f);
                    material.SetFloat("_DstBlend", 1f);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1], 256f);
                }
                // Yielding null resumes the coroutine on the next frame. Setting dul to 1 makes
                // that call advance duo first.
                dum = null;
                dul = 1;
                return true;
            }

            // The whole array is handed over only after every material has been painted. _skining
            // picks _renderer, otherwise _renderer2.
            if (owner._skining)
            {
                owner._renderer.materials = owner._defaultMaterials;
            }
            else
            {
                owner._renderer2.materials = owner._defaultMaterials;
            }
            // lightEmittion is started by name only when all four conditions hold: _currentPlace
            // is 1, _myNumber is 0, debug race mode is off, and _cv_raceStatus is below 2. It is
            // started again on each repaint that reaches this point.
            if (commonVariables._currentPlace == 1 && owner._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            {
                owner.StartCoroutine("lightEmittion");
            }
            // In always-repaint mode the coroutine ends here without the wait, and without
            // clearing _refreshColorOnce or _colorRefreshSw.
            if (commonVariables._alwaysRepaintMode)
            {
                return false;
            }
            // Otherwise it waits one second. State 2 makes the next call clear the flags and
            // finish.
            dum = new WaitForSeconds(1f);
            dul = 2;
            return true;
        }

        /// <summary>
        /// Returns the last yielded object: null during painting, or the WaitForSeconds after the
        /// renderer is assigned.
        /// </summary>
        object System.Collections.Generic.IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.dum;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset()
        {
            // Rewinding is not supported. Running again needs a new instance with its owner field
            // set.
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.dum;
            }
        }
    }
    /// <summary>
    /// Carries out the same repaint sequence as dk, with readable field names. state, current and
    /// materialIndex play the roles of dul, dum and duo.
    /// </summary>
    private sealed class dl : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
    {
        /// <summary>
        /// 0 before the first step, -1 while a step runs or after the end, 1 between materials, and
        /// 2 during the one-second wait.
        /// </summary>
        private int state;
        private object current;
        /// <summary>
        /// The component being repainted. The caller must assign it after construction, because the
        /// constructor only sets state.
        /// </summary>
        public colorChanger dur;
        /// <summary>
        /// Position in owner._defaultMaterials. It is reset to 0 on the first step and advanced
        /// once per resumed frame.
        /// </summary>
        private int materialIndex;

        [System.Diagnostics.DebuggerHidden]
        public dl(int initialState)
        {
            // Passing anything other than 0 skips the parse. 1 would increment materialIndex from
            // its default 0 and start at material 1. 2 would only clear the flags.
            state = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void System.IDisposable.Dispose()
        {

        }

        /// <summary>
        /// One call per frame. It parses on the first call, paints one material per later call,
        /// assigns the renderer, optionally waits a second, and then clears the flags.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            colorChanger owner = dur;
            switch (state)
            {
                case 0:
                    // Marking the state -1 up front means a throw during parsing or painting makes
                    // any later call end immediately.
                    state = -1;
                    // Comparing against _colorcodeLog lets an unchanged code finish at once, with
                    // no material work and no wait.
                    if (owner._colorcodeLog == owner._buildingData._colorCode)
                    {
                        owner._refreshColorOnce = false;
                        owner._status._colorRefreshSw = false;
                        return false;
                    }
                    // Group i occupies characters i*9 to i*9+8 as RRRGGGBBB. "050100025" gives R
                    // 0.50, G 1.00, B 0.25. Three digits allow values from 0 to 9.99.
                    for (int i = 0; i < 5; i++)
                    {
                        owner._colorCodeR[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        owner._colorCodeG[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        owner._colorCodeB[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    // The first material is handled in this same call via the break below.
                    materialIndex = 0;
                    break;
                case 1:
                    state = -1;
                    // Resumed after a null yield, so one frame has passed since the previous
                    // material was painted.
                    materialIndex++;
                    break;
                case 2:
                    state = -1;
                    // Runs once the one-second wait has elapsed. The coroutine then ends.
                    owner._status._colorRefreshSw = false;
                    owner._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }

            // Once materialIndex reaches the array length, painting stops and the renderer
            // assignment runs in this same call.
            if (materialIndex < owner._defaultMaterials.Length)
            {
                Material material = owner._defaultMaterials[materialIndex];
                // Substring matching means the order of these tests matters. A material whose name
                // contains both "color2" and "TRSP" is treated as color2, not as transparent.
                if (material.name.IndexOf("color1") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 0.98f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[0], owner._colorCodeG[0], owner._colorCodeB[0]);
                }
                else if (material.name.IndexOf("color2") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1]);
                }
                else if (material.name.IndexOf("color3") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 0.85f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[2], owner._colorCodeG[2], owner._colorCodeB[2]);
                }
                else if (material.name.IndexOf("color4") >= 0)
                {
                    material.SetFloat("_Metallic", 0.8f);
                    material.SetFloat("_Glossiness", 0.438f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[3], owner._colorCodeG[3], owner._colorCodeB[3]);
                }
                else if (material.name.IndexOf("color5") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 0f);
                    material.SetFloat("_GlossyReflections", 0f);
                    material.color = new Color(owner._colorCodeR[4], owner._colorCodeG[4], owner._colorCodeB[4]);
                    // _brighter only changes the emission scale of color5 materials: 1.8 versus
                    // 1.2 times the group 4 colour.
                    if (owner._brighter)
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.8f, owner._colorCodeG[4] * 1.8f, owner._colorCodeB[4] * 1.8f));
                    }
                    else
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.2f, owner._colorCodeG[4] * 1.2f, owner._colorCodeB[4] * 1.2f));
                    }
                }
                else if (material.name.IndexOf("JKR") >= 0)
                {
                    // Fixed colours, independent of _colorCode.
                    material.color = new Color(1f, 0.2f, 0.2f);
                    material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                }
                else if (material.name.IndexOf("TRSP") >= 0)
                {
                    // Sets up additive transparency. The blend factors, the disabled depth writes
                    // and the keyword set have to change together for the shader variant to match
                    // the properties.
                    material.SetFloat("_Mode", 3f);
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.SetFloat("_SrcBlend", 1f);
                    material.SetFloat("_DstBlend", 1f);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1], 256f);
                }
                // A null yield means one frame passes before the next material is painted.
                current = null;
                state = 1;
                return true;
            }

            // The painted array is given to the renderer after the loop. Its individual materials
            // were already modified in _defaultMaterials.
            if (owner._skining)
            {
                owner._renderer.materials = owner._defaultMaterials;
            }
            else
            {
                owner._renderer2.materials = owner._defaultMaterials;
            }
            // The same four global and per-instance conditions gate the lightEmittion coroutine
            // here.
            if (commonVariables._currentPlace == 1 && owner._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            {
                owner.StartCoroutine("lightEmittion");
            }
            // When _alwaysRepaintMode is on, the flags stay set after this run, because the
            // clearing step in state 2 is never reached.
            if (commonVariables._alwaysRepaintMode)
            {
                return false;
            }
            // The one-second WaitForSeconds is yielded as current. state 2 routes the next call to
            // the flag-clearing branch.
            current = new WaitForSeconds(1f);
            state = 2;
            return true;
        }

        object System.Collections.Generic.IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset()
        {
            // Throws NotSupportedException.
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }
    }
    /// <summary>
    /// Another enumerator with the same sequence as dl. Its owner is held in duv.
    /// </summary>
    private sealed class dm : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
    {
        private int state;
        private object current;
        /// <summary>
        /// Must refer to the colorChanger to repaint before MoveNext is first called.
        /// </summary>
        public colorChanger duv;
        private int materialIndex;

        [System.Diagnostics.DebuggerHidden]
        public dm(int initialState)
        {
            // Only the state is stored here.
            state = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void System.IDisposable.Dispose()
        {

        }

        /// <summary>
        /// Steps through: parse on state 0, paint the material at materialIndex, yield a frame,
        /// repeat, then assign the renderer and wait or end.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            colorChanger owner = duv;
            switch (state)
            {
                case 0:
                    // Leaving the state at -1 during the step makes a failed step terminal.
                    state = -1;
                    // An identical code means both flags are cleared and nothing else happens.
                    if (owner._colorcodeLog == owner._buildingData._colorCode)
                    {
                        owner._refreshColorOnce = false;
                        owner._status._colorRefreshSw = false;
                        return false;
                    }
                    // Five colour slots of 9 characters each, so the code needs at least 45
                    // characters. Each 3-digit field is divided by 100, so "075" gives 0.75.
                    for (int i = 0; i < 5; i++)
                    {
                        owner._colorCodeR[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        owner._colorCodeG[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        owner._colorCodeB[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    materialIndex = 0;
                    break;
                case 1:
                    state = -1;
                    // Moves to the next material after the frame yield.
                    materialIndex++;
                    break;
                case 2:
                    state = -1;
                    // The final step, one second after the renderer was assigned.
                    owner._status._colorRefreshSw = false;
                    owner._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }

            // One material per frame until the array is exhausted.
            if (materialIndex < owner._defaultMaterials.Length)
            {
                Material material = owner._defaultMaterials[materialIndex];
                // The first matching name fragment decides the branch. Unmatched materials pass
                // through unchanged.
                if (material.name.IndexOf("color1") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 0.98f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[0], owner._colorCodeG[0], owner._colorCodeB[0]);
                }
                else if (material.name.IndexOf("color2") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1]);
                }
                else if (material.name.IndexOf("color3") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 0.85f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[2], owner._colorCodeG[2], owner._colorCodeB[2]);
                }
                else if (material.name.IndexOf("color4") >= 0)
                {
                    material.SetFloat("_Metallic", 0.8f);
                    material.SetFloat("_Glossiness", 0.438f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[3], owner._colorCodeG[3], owner._colorCodeB[3]);
                }
                else if (material.name.IndexOf("color5") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 0f);
                    material.SetFloat("_GlossyReflections", 0f);
                    material.color = new Color(owner._colorCodeR[4], owner._colorCodeG[4], owner._colorCodeB[4]);
                    // The group 4 colour drives both the base colour and the scaled emission of
                    // color5 materials.
                    if (owner._brighter)
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.8f, owner._colorCodeG[4] * 1.8f, owner._colorCodeB[4] * 1.8f));
                    }
                    else
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.2f, owner._colorCodeG[4] * 1.2f, owner._colorCodeB[4] * 1.2f));
                    }
                }
                else if (material.name.IndexOf("JKR") >= 0)
                {
                    material.color = new Color(1f, 0.2f, 0.2f);
                    material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                }
                else if (material.name.IndexOf("TRSP") >= 0)
                {
                    // Transparent setup using _Mode 3, additive blend factors and no depth writes,
                    // tinted from group 1.
                    material.SetFloat("_Mode", 3f);
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.SetFloat("_SrcBlend", 1f);
                    material.SetFloat("_DstBlend", 1f);
                    material.SetInt("_ZWrite", 0);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1], 256f);
                }
                // Wait one frame, then continue with the next material.
                current = null;
                state = 1;
                return true;
            }

            // The renderer receives the array only after the loop finishes.
            if (owner._skining)
            {
                owner._renderer.materials = owner._defaultMaterials;
            }
            else
            {
                owner._renderer2.materials = owner._defaultMaterials;
            }
            // lightEmittion runs only under all four listed conditions.
            if (commonVariables._currentPlace == 1 && owner._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            {
                owner.StartCoroutine("lightEmittion");
            }
            // Ends without waiting or clearing the flags.
            if (commonVariables._alwaysRepaintMode)
            {
                return false;
            }
            // Waits one second before the flags are cleared.
            current = new WaitForSeconds(1f);
            state = 2;
            return true;
        }

        object System.Collections.Generic.IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset()
        {
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }
    }
    /// <summary>
    /// Same repaint sequence again, with its owner held in duz.
    /// </summary>
    private sealed class dn : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
    {
        private int state;
        private object current;
        /// <summary>
        /// Must be set before stepping, because MoveNext reads it at once.
        /// </summary>
        public colorChanger duz;
        private int materialIndex;

        [System.Diagnostics.DebuggerHidden]
        public dn(int initialState)
        {
            // A fresh run needs initial state 0.
            state = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void System.IDisposable.Dispose()
        {

        }

        /// <summary>
        /// Paints one material per call. After the last one it assigns the renderer, may start
        /// lightEmittion, and then either ends or waits one second before clearing the flags.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext()
        {
            colorChanger owner = duz;
            switch (state)
            {
                case 0:
                    // From here on, a throw leaves state at -1, and later calls return false.
                    state = -1;
                    // A matching logged code short-circuits all painting.
                    if (owner._colorcodeLog == owner._buildingData._colorCode)
                    {
                        owner._refreshColorOnce = false;
                        owner._status._colorRefreshSw = false;
                        return false;
                    }
                    // Parses R, G and B for slots 0 to 4 from offsets i*9, i*9+3 and i*9+6. Slot 2
                    // reads characters 18 to 26.
                    for (int i = 0; i < 5; i++)
                    {
                        owner._colorCodeR[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        owner._colorCodeG[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        owner._colorCodeB[i] = float.Parse(owner._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    materialIndex = 0;
                    break;
                case 1:
                    state = -1;
                    // Advances to the next material once a frame has passed.
                    materialIndex++;
                    break;
                case 2:
                    state = -1;
                    // Clears both flags after the wait, ending the coroutine.
                    owner._status._colorRefreshSw = false;
                    owner._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }

            // An out-of-range index means every material has been painted.
            if (materialIndex < owner._defaultMaterials.Length)
            {
                Material material = owner._defaultMaterials[materialIndex];
                // Order-sensitive substring tests on the material name.
                if (material.name.IndexOf("color1") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 0.98f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[0], owner._colorCodeG[0], owner._colorCodeB[0]);
                }
                else if (material.name.IndexOf("color2") >= 0)
                {
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1]);
                }
                else if (material.name.IndexOf("color3") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 0.85f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[2], owner._colorCodeG[2], owner._colorCodeB[2]);
                }
                else if (material.name.IndexOf("color4") >= 0)
                {
                    material.SetFloat("_Metallic", 0.8f);
                    material.SetFloat("_Glossiness", 0.438f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.color = new Color(owner._colorCodeR[3], owner._colorCodeG[3], owner._colorCodeB[3]);
                }
                else if (material.name.IndexOf("color5") >= 0)
                {
                    material.SetFloat("_Metallic", 0.7f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 0f);
                    material.SetFloat("_GlossyReflections", 0f);
                    material.color = new Color(owner._colorCodeR[4], owner._colorCodeG[4], owner._colorCodeB[4]);
                    // Emission brightness depends on _brighter: a 1.8 or 1.2 multiplier on slot 4.
                    if (owner._brighter)
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.8f, owner._colorCodeG[4] * 1.8f, owner._colorCodeB[4] * 1.8f));
                    }
                    else
                    {
                        material.SetColor("_EmissionColor", new Color(owner._colorCodeR[4] * 1.2f, owner._colorCodeG[4] * 1.2f, owner._colorCodeB[4] * 1.2f));
                    }
                }
                else if (material.name.IndexOf("JKR") >= 0)
                {
                    material.color = new Color(1f, 0.2f, 0.2f);
                    material.SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                }
                else if (material.name.IndexOf("TRSP") >= 0)
                {
                    // Additive transparent configuration, tinted from slot 1.
                    material.SetFloat("_Mode", 3f);
                    material.SetFloat("_Metallic", 0.55f);
                    material.SetFloat("_Glossiness", 1f);
                    material.SetFloat("_SpecularHighlights", 1f);
                    material.SetFloat("_GlossyReflections", 1f);
                    material.SetFloat("_SrcBlend", 1f);
                    material.SetFloat("_DstBlend", 1f);
                    // _ZWrite is set here through SetFloat with 0f. dk, dl and dm use SetInt with
                    // 0.
                    material.SetFloat("_ZWrite", 0f);
                    material.DisableKeyword("_ALPHATEST_ON");
                    material.EnableKeyword("_ALPHABLEND_ON");
                    material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    material.color = new Color(owner._colorCodeR[1], owner._colorCodeG[1], owner._colorCodeB[1], 256f);
                }
                // Resume next frame with state 1.
                current = null;
                state = 1;
                return true;
            }

            // Both renderer references exist on the owner, and _skining selects which one receives
            // the array.
            if (owner._skining)
            {
                owner._renderer.materials = owner._defaultMaterials;
            }
            else
            {
                owner._renderer2.materials = owner._defaultMaterials;
            }
            // Starts lightEmittion by name only when every condition holds.
            if (commonVariables._currentPlace == 1 && owner._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2)
            {
                owner.StartCoroutine("lightEmittion");
            }
            // Always-repaint mode skips the wait and the flag reset.
            if (commonVariables._alwaysRepaintMode)
            {
                return false;
            }
            // One-second pause, then state 2 clears the flags.
            current = new WaitForSeconds(1f);
            state = 2;
            return true;
        }
        object System.Collections.Generic.IEnumerator<object>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset()
        {
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return this.current;
            }
        }
    }
    private sealed partial class dk : System.Collections.Generic.IEnumerator<object>, System.Collections.IEnumerator, System.IDisposable
    {
        /// <summary>
        /// Resume point: 0 before the first step, -1 during a step or after the end, 1 between
        /// materials, 2 during the wait.
        /// </summary>
        private int dul;
        /// <summary>
        /// The object last yielded, returned by both Current getters.
        /// </summary>
        private object dum;
        /// <summary>
        /// The colorChanger being repainted. It must be set after construction and before the first
        /// MoveNext.
        /// </summary>
        public colorChanger dun;
        /// <summary>
        /// Index into owner._defaultMaterials of the material painted on the current step.
        /// </summary>
        private int duo;

        [System.Diagnostics.DebuggerHidden]
        public dk(int initialState)
        {
            // Only the state is set here. The owner field is left for the caller to assign.
            dul = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void System.IDisposable.Dispose()
        {

        }
    }
}
