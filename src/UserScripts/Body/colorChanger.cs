/*
 * Re-skins a model from a packed colour code by parsing `_buildingData._colorCode` into five RGB
 * slots and writing shader properties onto each entry of `_defaultMaterials`. Each of the four
 * nested enumerators (`fu`, `fv`, `fw`, `fx`) runs the same state machine as a Unity coroutine: it
 * parses once, handles one material per frame, assigns the whole array to one of two renderer
 * fields and then waits one second. After that wait it clears `_refreshColorOnce` and
 * `_status._colorRefreshSw`. An unchanged code clears the flags at once. The owner reference must
 * be set before the first `MoveNext`.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class colorChanger : MonoBehaviour {
    private sealed partial class fu : IEnumerator<object>, System.Collections.IEnumerator, IDisposable {
        /// <summary>
        /// Dispose is empty because the enumerator holds no resources and has no cleanup step, so a
        /// coroutine stopped part-way simply leaves whatever materials it had already changed.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        void IDisposable.Dispose() {
        }

        /// <summary>
        /// Advances the coroutine by one step, and the value stored in `edj` selects the step.
        /// State 0 parses the code and handles material 0. State 1 moves on to the next material.
        /// State 2 follows the one-second wait and clears both refresh flags. State -1 means the
        /// enumerator is running or finished. Returning true hands `Current` back to the scheduler,
        /// and returning false ends the coroutine.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext() {
            // The state is copied before it is overwritten with -1 below. If any later line
            // throws, the enumerator stays at -1, and every further `MoveNext` returns false.
            int num = this.edj;
            // `edl` is the component whose fields are read and written. It must be assigned before
            // the first step, or the first member access throws.
            colorChanger colorChanger = this.edl;
            switch (num) {
                case 0:
                    // Marking the state as running first means that a `float.Parse` or `Substring`
                    // failure below cannot leave the enumerator able to restart from parsing.
                    this.edj = -1;
                    // When the stored code matches the current one, nothing is re-applied. Both
                    // flags are cleared immediately, without yielding, so the renderer keeps its
                    // current materials.
                    if (colorChanger._colorcodeLog == colorChanger._buildingData._colorCode) {
                        colorChanger._refreshColorOnce = false;
                        colorChanger._status._colorRefreshSw = false;
                        return false;
                    }
                    // The code is read as five 9-character groups, RRRGGGBBB, so it must hold at
                    // least 45 characters or `Substring` throws. Each 3-digit field is divided by
                    // 100. For example, the group "100050000" gives the slot (1.0, 0.5, 0.0). A
                    // field above 100 gives a component above 1, and a non-numeric field makes
                    // `float.Parse` throw.
                    for (int i = 0; i < 5; i++) {
                        colorChanger._colorCodeR[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        colorChanger._colorCodeG[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        colorChanger._colorCodeB[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    // The material walk always starts at index 0 after a successful parse. Only
                    // state 1 increments the index.
                    this.edm = 0;
                    break;
                case 1:
                    // Resuming after the one-frame yield: the index moves to the next material
                    // before the shared bounds check below.
                    this.edj = -1;
                    this.edm++;
                    break;
                case 2:
                    this.edj = -1;
                    // Reached only after the one-second wait. Clearing both flags here signals
                    // that this refresh has completed.
                    colorChanger._status._colorRefreshSw = false;
                    colorChanger._refreshColorOnce = false;
                    return false;
                // Any state other than 0, 1 or 2, including -1 after the coroutine finishes or
                // throws, ends the enumeration with no side effects.
                default:
                    return false;
            }
            // Exactly one material is processed per call, so an array of N materials takes N
            // frames before the renderer is updated. An empty array skips straight to the renderer
            // assignment in the first call.
            if (this.edm < colorChanger._defaultMaterials.Length) {
                // Names are tested as substrings in a fixed order, and the first match wins. A
                // name containing both "color1" and "TRSP" therefore gets only the color1
                // treatment. "color1" would also match a longer name such as "color10". Materials
                // matching none of the tags are left untouched but are still yielded on.
                if (colorChanger._defaultMaterials[this.edm].name.IndexOf("color1") >= 0) {
                    // Slot 0 material: moderately metallic and very glossy, with highlights and
                    // reflections on. Its colour comes from parsed slot 0.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 0.98f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 1f);
                    // Setting `Material.color` writes the material's main colour. Its alpha is 1,
                    // because the three-argument `Color` constructor is used.
                    colorChanger._defaultMaterials[this.edm].color = new Color(colorChanger._colorCodeR[0], colorChanger._colorCodeG[0], colorChanger._colorCodeB[0]);
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("color2") >= 0) {
                    // Slot 1 material uses full glossiness. The same slot-1 colour is reused by
                    // the TRSP branch below.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.edm].color = new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1]);
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("color3") >= 0) {
                    // Slot 2 material: a higher metallic value and slightly lower glossiness than
                    // slots 0 and 1.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 0.85f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.edm].color = new Color(colorChanger._colorCodeR[2], colorChanger._colorCodeG[2], colorChanger._colorCodeB[2]);
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("color4") >= 0) {
                    // Slot 3 material: the most metallic and the least glossy of the five slots.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.8f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 0.438f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.edm].color = new Color(colorChanger._colorCodeR[3], colorChanger._colorCodeG[3], colorChanger._colorCodeB[3]);
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("color5") >= 0) {
                    // Slot 4 material is the only colour slot that turns specular highlights and
                    // glossy reflections off, setting both to 0.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 0f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 0f);
                    colorChanger._defaultMaterials[this.edm].color = new Color(colorChanger._colorCodeR[4], colorChanger._colorCodeG[4], colorChanger._colorCodeB[4]);
                    // Emission is the slot-4 colour scaled by 1.8 when `_brighter` is set, or by
                    // 1.2 otherwise. For example, a red component of 0.5 becomes 0.9 or 0.6.
                    // Scaled components can exceed 1.
                    if (colorChanger._brighter) {
                        colorChanger._defaultMaterials[this.edm].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.8f, colorChanger._colorCodeG[4] * 1.8f, colorChanger._colorCodeB[4] * 1.8f));
                    } else {
                        colorChanger._defaultMaterials[this.edm].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.2f, colorChanger._colorCodeG[4] * 1.2f, colorChanger._colorCodeB[4] * 1.2f));
                    }
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("JKR") >= 0) {
                    // JKR materials ignore the colour code entirely. They always get a fixed red
                    // base and an emission colour whose red channel is above 1.
                    colorChanger._defaultMaterials[this.edm].color = new Color(1f, 0.2f, 0.2f);
                    colorChanger._defaultMaterials[this.edm].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                } else if (colorChanger._defaultMaterials[this.edm].name.IndexOf("TRSP") >= 0) {
                    // Switches the Standard-shader material to premultiplied transparency. `_Mode`
                    // 3, One/OneMinusSrcAlpha blending, depth writes off, and only the premultiply
                    // keyword enabled all have to agree, or the material renders incorrectly.
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Mode", 3f);
                    colorChanger._defaultMaterials[this.edm].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    colorChanger._defaultMaterials[this.edm].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    colorChanger._defaultMaterials[this.edm].SetInt("_ZWrite", 0);
                    colorChanger._defaultMaterials[this.edm].DisableKeyword("_ALPHATEST_ON");
                    colorChanger._defaultMaterials[this.edm].DisableKeyword("_ALPHABLEND_ON");
                    colorChanger._defaultMaterials[this.edm].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    // Queue 3000 is Unity's Transparent queue, so these materials draw after
                    // opaque geometry.
                    colorChanger._defaultMaterials[this.edm].renderQueue = 3000;
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_Glossiness", 1f);
                    // TRSP borrows the slot-1 RGB but sets alpha to 0.2. It writes `_Color`
                    // directly, rather than through `.color`, so that the alpha is kept.
                    colorChanger._defaultMaterials[this.edm].SetColor("_Color", new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1], 0.2f));
                    colorChanger._defaultMaterials[this.edm].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.edm].SetFloat("_GlossyReflections", 1f);
                }
                // Yielding null makes Unity resume this coroutine on the next frame, in state 1.
                this.edk = null;
                this.edj = 1;
                return true;
            }
            // This point is reached only once every material has been visited. `_skining` decides
            // which renderer field receives the array. The same `Material` objects that were
            // edited above are assigned.
            if (colorChanger._skining) {
                colorChanger._renderer.materials = colorChanger._defaultMaterials;
            } else {
                colorChanger._renderer2.materials = colorChanger._defaultMaterials;
            }
            // `lightEmittion` is started by string name, so a method with that name must exist on
            // this component. All four conditions must hold. Because this point is reached once
            // per successful refresh, each refresh can start a further instance.
            if (commonVariables._currentPlace == 1 && colorChanger._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
                colorChanger.StartCoroutine("lightEmittion");
            }
            // In always-repaint mode the coroutine ends here without the wait, so neither refresh
            // flag is cleared by this run.
            if (commonVariables._alwaysRepaintMode) {
                return false;
            }
            // The one-second `WaitForSeconds` delay follows Unity's scaled time. State 2 then
            // clears the flags and finishes.
            this.edk = new WaitForSeconds(1f);
            this.edj = 2;
            return true;
        }

        /// <summary>
        /// Returns the last yielded value: null between materials, or the `WaitForSeconds` before
        /// the final step.
        /// </summary>
        object System.Collections.Generic.IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.edk;
            }
        }

        /// <summary>
        /// Rewinding is not supported. A fresh enumerator must be created to run the refresh again.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset() {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The non-generic `Current` returns the same field as the generic one, so the two
        /// interfaces always agree.
        /// </summary>
        object System.Collections.IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.edk;
            }
        }
    }

    /// <summary>
    /// Runs the same parse-and-apply sequence as `fu`. Its state lives in `state`, `current`, `edp`
    /// and `materialIndex` instead of `edj`, `edk`, `edl` and `edm`.
    /// </summary>
    private sealed class fv : IEnumerator<object>, System.Collections.IEnumerator, IDisposable {
        /// <summary>
        /// Coroutine step: 0 before start, 1 after a per-material yield, 2 after the one-second
        /// wait, and -1 while running or when done.
        /// </summary>
        private int state;

        /// <summary>
        /// The value exposed through both `Current` properties. It is null for one-frame yields and
        /// a `WaitForSeconds` before the final step.
        /// </summary>
        private object current;

        /// <summary>
        /// Public so the creator can assign the owning component after construction. It must be
        /// non-null before `MoveNext` runs.
        /// </summary>
        public colorChanger edp;
        /// <summary>
        /// Index into the owner's `_defaultMaterials`. It is reset to 0 after parsing and advanced
        /// once per frame.
        /// </summary>
        private int materialIndex;

        /// <summary>
        /// Passing 0 starts at the parse step, and any value outside 0 to 2 makes the first
        /// `MoveNext` return false.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public fv(int initialState) {
            this.state = initialState;
        }

        /// <summary>
        /// Nothing is released on disposal, so early termination leaves partly recoloured materials
        /// as they are.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        void IDisposable.Dispose() {
        }

        /// <summary>
        /// Same three-state step function as `fu.MoveNext`: parse, then one material per frame,
        /// then the renderer update and a one-second wait.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext() {
            int num = this.state;
            colorChanger colorChanger = this.edp;
            switch (num) {
                case 0:
                    // Set to -1 before any work, so an exception while parsing or applying leaves
                    // the enumerator finished.
                    this.state = -1;
                    // An unchanged colour code ends the coroutine immediately and clears both
                    // refresh flags.
                    if (colorChanger._colorcodeLog == colorChanger._buildingData._colorCode) {
                        colorChanger._refreshColorOnce = false;
                        colorChanger._status._colorRefreshSw = false;
                        return false;
                    }
                    // Five RRRGGGBBB groups of three-digit percentages. For example, "050" becomes
                    // 0.5. Codes shorter than 45 characters throw here.
                    for (int i = 0; i < 5; i++) {
                        colorChanger._colorCodeR[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        colorChanger._colorCodeG[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        colorChanger._colorCodeB[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    this.materialIndex = 0;
                    break;
                case 1:
                    // Resumed one frame after a material was handled, so the next index is
                    // checked.
                    this.state = -1;
                    this.materialIndex++;
                    break;
                case 2:
                    this.state = -1;
                    // End of the one-second wait: the refresh is complete, so both flags are
                    // released.
                    colorChanger._status._colorRefreshSw = false;
                    colorChanger._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }
            // One material per frame. The renderer is not touched until the index passes the last
            // element.
            if (this.materialIndex < colorChanger._defaultMaterials.Length) {
                // First substring match wins in the order color1 to color5, then JKR, then TRSP.
                if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color1") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.98f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[0], colorChanger._colorCodeG[0], colorChanger._colorCodeB[0]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color2") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color3") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.85f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[2], colorChanger._colorCodeG[2], colorChanger._colorCodeB[2]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color4") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.8f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.438f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[3], colorChanger._colorCodeG[3], colorChanger._colorCodeB[3]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color5") >= 0) {
                    // Slot 4 turns highlights and reflections off and is the only colour slot
                    // given an emission colour.
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[4], colorChanger._colorCodeG[4], colorChanger._colorCodeB[4]);
                    // `_brighter` picks an emission multiplier of 1.8 over 1.2. For example, a
                    // green component of 0.4 gives 0.72 or 0.48.
                    if (colorChanger._brighter) {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.8f, colorChanger._colorCodeG[4] * 1.8f, colorChanger._colorCodeB[4] * 1.8f));
                    } else {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.2f, colorChanger._colorCodeG[4] * 1.2f, colorChanger._colorCodeB[4] * 1.2f));
                    }
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("JKR") >= 0) {
                    // Fixed colours, independent of the parsed code.
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(1f, 0.2f, 0.2f);
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("TRSP") >= 0) {
                    // Transparent setup. The blend factors, disabled `ZWrite` and the premultiply
                    // keyword must match `_Mode` 3 for the Standard shader.
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Mode", 3f);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_ZWrite", 0);
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHATEST_ON");
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHABLEND_ON");
                    colorChanger._defaultMaterials[this.materialIndex].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    colorChanger._defaultMaterials[this.materialIndex].renderQueue = 3000;
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    // Slot-1 colour at alpha 0.2, written through `_Color` so the alpha survives.
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_Color", new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1], 0.2f));
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                }
                // A null yield resumes next frame in state 1.
                this.current = null;
                this.state = 1;
                return true;
            }
            // Assigns the edited array to the renderer chosen by `_skining`.
            if (colorChanger._skining) {
                colorChanger._renderer.materials = colorChanger._defaultMaterials;
            } else {
                colorChanger._renderer2.materials = colorChanger._defaultMaterials;
            }
            // Starts `lightEmittion` by name only when all four global and status checks pass.
            if (commonVariables._currentPlace == 1 && colorChanger._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
                colorChanger.StartCoroutine("lightEmittion");
            }
            // Skips the wait and the flag clearing when `_alwaysRepaintMode` is set.
            if (commonVariables._alwaysRepaintMode) {
                return false;
            }
            // Waits one scaled second, then state 2 clears the flags.
            this.current = new WaitForSeconds(1f);
            this.state = 2;
            return true;
        }

        object System.Collections.Generic.IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset() {
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }
    }

    /// <summary>
    /// Same parse-and-apply coroutine again, bound to its owner through `edt`.
    /// </summary>
    private sealed class fw : IEnumerator<object>, System.Collections.IEnumerator, IDisposable {
        /// <summary>
        /// Step marker that `MoveNext` switches on. -1 means running or finished.
        /// </summary>
        private int state;

        private object current;

        /// <summary>
        /// Owning component, assigned by the creator. Every step dereferences it.
        /// </summary>
        public colorChanger edt;
        /// <summary>
        /// Position in `_defaultMaterials`, reset after parsing and advanced by state 1.
        /// </summary>
        private int materialIndex;

        /// <summary>
        /// The initial state decides where the first `MoveNext` begins, with 0 meaning the parse
        /// step.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public fw(int initialState) {
            this.state = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void IDisposable.Dispose() {
        }

        /// <summary>
        /// Parses on the first step, then recolours one material per frame, updates the renderer,
        /// waits a second and clears the flags.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext() {
            int num = this.state;
            colorChanger colorChanger = this.edt;
            switch (num) {
                case 0:
                    this.state = -1;
                    // Equal codes mean nothing to do: the flags are cleared and the enumeration
                    // ends at once.
                    if (colorChanger._colorcodeLog == colorChanger._buildingData._colorCode) {
                        colorChanger._refreshColorOnce = false;
                        colorChanger._status._colorRefreshSw = false;
                        return false;
                    }
                    // Group i occupies characters 9i to 9i+8, and each channel is divided by 100.
                    // Slot 2, for example, reads characters 18 to 26.
                    for (int i = 0; i < 5; i++) {
                        colorChanger._colorCodeR[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        colorChanger._colorCodeG[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        colorChanger._colorCodeB[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    this.materialIndex = 0;
                    break;
                case 1:
                    this.state = -1;
                    this.materialIndex++;
                    break;
                case 2:
                    this.state = -1;
                    colorChanger._status._colorRefreshSw = false;
                    colorChanger._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }
            // Bounds check shared by the first step and every resumed step. Equality with the
            // length ends the per-material phase.
            if (this.materialIndex < colorChanger._defaultMaterials.Length) {
                if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color1") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.98f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[0], colorChanger._colorCodeG[0], colorChanger._colorCodeB[0]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color2") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color3") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.85f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[2], colorChanger._colorCodeG[2], colorChanger._colorCodeB[2]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color4") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.8f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.438f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[3], colorChanger._colorCodeG[3], colorChanger._colorCodeB[3]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color5") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[4], colorChanger._colorCodeG[4], colorChanger._colorCodeB[4]);
                    // Emission strength depends on `_brighter`, at either 1.8 or 1.2 times the
                    // slot-4 colour.
                    if (colorChanger._brighter) {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.8f, colorChanger._colorCodeG[4] * 1.8f, colorChanger._colorCodeB[4] * 1.8f));
                    } else {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.2f, colorChanger._colorCodeG[4] * 1.2f, colorChanger._colorCodeB[4] * 1.2f));
                    }
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("JKR") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(1f, 0.2f, 0.2f);
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("TRSP") >= 0) {
                    // Same premultiplied-transparency configuration as in the other enumerators,
                    // followed by `renderQueue` 3000.
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Mode", 3f);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_ZWrite", 0);
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHATEST_ON");
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHABLEND_ON");
                    colorChanger._defaultMaterials[this.materialIndex].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    colorChanger._defaultMaterials[this.materialIndex].renderQueue = 3000;
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_Color", new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1], 0.2f));
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                }
                // Hand control back for one frame.
                this.current = null;
                this.state = 1;
                return true;
            }
            // The whole array is assigned in one go once the loop is finished.
            if (colorChanger._skining) {
                colorChanger._renderer.materials = colorChanger._defaultMaterials;
            } else {
                colorChanger._renderer2.materials = colorChanger._defaultMaterials;
            }
            // `lightEmittion` is started only under these combined conditions.
            if (commonVariables._currentPlace == 1 && colorChanger._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
                colorChanger.StartCoroutine("lightEmittion");
            }
            // Ends without waiting or clearing the flags in always-repaint mode.
            if (commonVariables._alwaysRepaintMode) {
                return false;
            }
            // After the wait, state 2 runs the final cleanup.
            this.current = new WaitForSeconds(1f);
            this.state = 2;
            return true;
        }

        object System.Collections.Generic.IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset() {
            // Not resettable.
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }
    }

    /// <summary>
    /// One more copy of the colour refresh coroutine, using `edx` as its owner reference.
    /// </summary>
    private sealed class fx : IEnumerator<object>, System.Collections.IEnumerator, IDisposable {
        private int state;

        private object current;

        /// <summary>
        /// Must reference the component to recolour before the coroutine starts.
        /// </summary>
        public colorChanger edx;
        /// <summary>
        /// Current material position. It never exceeds the array length when it is checked.
        /// </summary>
        private int materialIndex;

        /// <summary>
        /// The coroutine starts at parsing when the constructor is given 0.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public fx(int initialState) {
            this.state = initialState;
        }

        [System.Diagnostics.DebuggerHidden]
        void IDisposable.Dispose() {
        }

        /// <summary>
        /// Step function: early exit on an unchanged code, parsing, a per-frame material walk,
        /// renderer assignment and a delayed flag reset.
        /// </summary>
        bool System.Collections.IEnumerator.MoveNext() {
            int num = this.state;
            colorChanger colorChanger = this.edx;
            switch (num) {
                case 0:
                    this.state = -1;
                    // No work is done when the stored code equals the building's code.
                    if (colorChanger._colorcodeLog == colorChanger._buildingData._colorCode) {
                        colorChanger._refreshColorOnce = false;
                        colorChanger._status._colorRefreshSw = false;
                        return false;
                    }
                    // Fills the three per-channel arrays at indexes 0 to 4. The arrays must hold
                    // at least five entries.
                    for (int i = 0; i < 5; i++) {
                        colorChanger._colorCodeR[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
                        colorChanger._colorCodeG[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
                        colorChanger._colorCodeB[i] = float.Parse(colorChanger._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
                    }
                    this.materialIndex = 0;
                    break;
                case 1:
                    this.state = -1;
                    this.materialIndex++;
                    break;
                case 2:
                    this.state = -1;
                    colorChanger._status._colorRefreshSw = false;
                    colorChanger._refreshColorOnce = false;
                    return false;
                default:
                    return false;
            }
            if (this.materialIndex < colorChanger._defaultMaterials.Length) {
                // Material names choose the treatment by the first matching tag. Unmatched
                // materials keep their current properties.
                if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color1") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.98f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[0], colorChanger._colorCodeG[0], colorChanger._colorCodeB[0]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color2") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color3") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.85f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[2], colorChanger._colorCodeG[2], colorChanger._colorCodeB[2]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color4") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.8f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 0.438f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[3], colorChanger._colorCodeG[3], colorChanger._colorCodeB[3]);
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("color5") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.7f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 0f);
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(colorChanger._colorCodeR[4], colorChanger._colorCodeG[4], colorChanger._colorCodeB[4]);
                    // Brighter mode raises the emission multiplier from 1.2 to 1.8.
                    if (colorChanger._brighter) {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.8f, colorChanger._colorCodeG[4] * 1.8f, colorChanger._colorCodeB[4] * 1.8f));
                    } else {
                        colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(colorChanger._colorCodeR[4] * 1.2f, colorChanger._colorCodeG[4] * 1.2f, colorChanger._colorCodeB[4] * 1.2f));
                    }
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("JKR") >= 0) {
                    colorChanger._defaultMaterials[this.materialIndex].color = new Color(1f, 0.2f, 0.2f);
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_EmissionColor", new Color(1.3f, 0.3f, 0.3f));
                } else if (colorChanger._defaultMaterials[this.materialIndex].name.IndexOf("TRSP") >= 0) {
                    // Converts the material to premultiplied alpha, disables depth writes and
                    // moves it to the transparent queue.
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Mode", 3f);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    colorChanger._defaultMaterials[this.materialIndex].SetInt("_ZWrite", 0);
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHATEST_ON");
                    colorChanger._defaultMaterials[this.materialIndex].DisableKeyword("_ALPHABLEND_ON");
                    colorChanger._defaultMaterials[this.materialIndex].EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    colorChanger._defaultMaterials[this.materialIndex].renderQueue = 3000;
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Metallic", 0.55f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_Glossiness", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetColor("_Color", new Color(colorChanger._colorCodeR[1], colorChanger._colorCodeG[1], colorChanger._colorCodeB[1], 0.2f));
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_SpecularHighlights", 1f);
                    colorChanger._defaultMaterials[this.materialIndex].SetFloat("_GlossyReflections", 1f);
                }
                // Resume next frame to handle the following material.
                this.current = null;
                this.state = 1;
                return true;
            }
            // Pushes the recoloured array to whichever renderer `_skining` selects.
            if (colorChanger._skining) {
                colorChanger._renderer.materials = colorChanger._defaultMaterials;
            } else {
                colorChanger._renderer2.materials = colorChanger._defaultMaterials;
            }
            // Conditional start of the `lightEmittion` coroutine by name.
            if (commonVariables._currentPlace == 1 && colorChanger._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2) {
                colorChanger.StartCoroutine("lightEmittion");
            }
            if (commonVariables._alwaysRepaintMode) {
                return false;
            }
            // One second's pause before clearing the flags in state 2.
            this.current = new WaitForSeconds(1f);
            this.state = 2;
            return true;
        }

        object System.Collections.Generic.IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }

        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset() {
            // Reset is unsupported, as in the other enumerators.
            throw new System.NotSupportedException();
        }

        object System.Collections.IEnumerator.Current {
            [System.Diagnostics.DebuggerHidden]
            get {
                return this.current;
            }
        }
    }

    private sealed partial class fu : IEnumerator<object>, System.Collections.IEnumerator, IDisposable {
        /// <summary>
        /// State field switched on by `fu.MoveNext`, with the same meaning as `state` in the other
        /// enumerators.
        /// </summary>
        private int edj;

        /// <summary>
        /// Value returned by both `Current` properties of `fu`.
        /// </summary>
        private object edk;

        /// <summary>
        /// Owner component that `fu` reads the colour code from and recolours.
        /// </summary>
        public colorChanger edl;
        /// <summary>
        /// Index of the next material that `fu` will process.
        /// </summary>
        private int edm;

        /// <summary>
        /// Stores the starting state, and 0 begins at the colour-code parse.
        /// </summary>
        [System.Diagnostics.DebuggerHidden]
        public fu(int initialState) {
            this.edj = initialState;
        }
    }
}
