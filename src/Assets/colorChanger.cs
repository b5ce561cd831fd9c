/*
 * Recolors the model's materials from a packed color-code string in _buildingData, spreading the
 * work over frames with Unity coroutines. drawDefaultEnumerator picks a SkinnedMeshRenderer or a
 * MeshRenderer according to _skining, keeps its materials in _defaultMaterials, and switches them
 * to alpha blending. The drawColor coroutines then share the same flow. Each returns early when
 * _colorcodeLog matches the current code. Otherwise it parses five RGB triples into
 * _colorCodeR/G/B and tints every material whose name contains a slot tag. It writes the array
 * back, may start lightEmittion, and clears the refresh flags after a one-second pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class colorChanger : MonoBehaviour
{
	/// <summary>
	/// Must run before the drawColorByShader variants, since only this coroutine and
	/// drawColorByMaterials fill _defaultMaterials and the renderer fields they read.
	/// </summary>
	IEnumerator drawDefaultEnumerator(){
		// Exactly one of _renderer and _renderer2 is assigned here, and every later write-back
		// branches on _skining the same way. Flipping _skining after this runs would make the
		// write-back use a renderer field that was never set.
		if(this._skining){
			this._renderer = base.GetComponent<SkinnedMeshRenderer>();
			this._defaultMaterials = this._renderer.materials;
		}else{
			this._renderer2 = base.GetComponent<MeshRenderer>();
			this._defaultMaterials = this._renderer2.materials;
		}
		// One material is converted per frame, so a renderer with four materials finishes on the
		// fourth resumption.
		for(int i=0;i<this._defaultMaterials.Length;i++){
			Color materialColor = this._defaultMaterials[i].color;
			// Keeps the existing RGB and forces alpha to 0.8. An opaque white (1,1,1,1) becomes
			// (1,1,1,0.8).
			this._defaultMaterials[i].color = new Color( materialColor.r , materialColor.g , materialColor.b , 0.8f );
		// The _Mode value, the blend factors, ZWrite off and the keyword toggles together select
		// the Standard shader's fade-style alpha blending. Changing only the float without the
		// blend states and keywords would not change how the material renders.
		this._defaultMaterials[i].SetFloat("_Mode" , 2f);
		this._defaultMaterials[i].SetInt("_SrcBlend",(int)UnityEngine.Rendering.BlendMode.SrcAlpha); 
		this._defaultMaterials[i].SetInt("_DstBlend",(int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha); 
		this._defaultMaterials[i].SetInt("_ZWrite", 0);
		this._defaultMaterials[i].DisableKeyword("_ALPHATEST_ON");
		this._defaultMaterials[i].EnableKeyword("_ALPHABLEND_ON");
		this._defaultMaterials[i].DisableKeyword("_ALPHAPREMULTIPLY_ON");
			// Yields after each material, so the per-material work is spread over frames instead
			// of stalling one frame.
			yield return null;
		}
		// Assigns the edited array back to whichever renderer was fetched above, so the renderer
		// uses the modified materials.
		if(this._skining){
			this._renderer.materials = this._defaultMaterials;
		}else{
			this._renderer2.materials = this._defaultMaterials;
		}
	}

    /// <summary>
    /// Reads the materials fresh from the renderer chosen by _skining, then tints them. The
    /// renderer field must already have been set by drawDefaultEnumerator, or the read fails.
    /// </summary>
    IEnumerator drawColorByMaterials()
    {
				// When the code equals the logged one, nothing is repainted. Both refresh flags
				// are cleared at once, so callers polling them see the refresh as finished without
				// the one-second wait.
				if(this._colorcodeLog == this._buildingData._colorCode){
					this._refreshColorOnce = false;
					this._status._colorRefreshSw = false;
					yield break;
				}

        // The code holds five nine-character blocks, each three three-digit channels, so it must
        // be at least 45 characters long. Substring throws on shorter strings, and float.Parse
        // throws on non-digits.
        for (int i = 0; i < 5; i++)
        {
            // Block i starts at i*9, with R, G and B at offsets 0, 3 and 6. The block "100050000"
            // gives R=1.00, G=0.50 and B=0.00. Values above 100 produce channels above 1, such as
            // "150" giving 1.5.
            this._colorCodeR[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
            this._colorCodeG[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
            this._colorCodeB[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
        }

        // Unlike the other drawColor coroutines, this one refreshes _defaultMaterials from the
        // renderer before tinting.
        this._defaultMaterials = this._skining ? this._renderer.materials : this._renderer2.materials;
 
        // The if/else chain is first-match-wins on substrings. A name containing both "color1" and
        // "JKR" only gets slot 1, and "color10" would also match "color1". Materials matching no
        // tag are left unchanged.
        for (int j = 0; j < this._defaultMaterials.Length; j++)
        {
            // Slots color1 to color4 map to triples 0 to 3 and set only the base color, with alpha
            // left at the Color default of 1.
            if (this._defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[0], this._colorCodeG[0], this._colorCodeB[0]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[1], this._colorCodeG[1], this._colorCodeB[1]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[2], this._colorCodeG[2], this._colorCodeB[2]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[3], this._colorCodeG[3], this._colorCodeB[3]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[4], this._colorCodeG[4], this._colorCodeB[4]);
							// Slot 5 also drives emission from the same triple, scaled by 1.8 when
							// _brighter is set and by 1.2 otherwise. A channel of 0.50 gives an
							// emission of 0.90 or 0.60.
							if(this._brighter){
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.8f , this._colorCodeG[4] * 1.8f , this._colorCodeB[4] * 1.8f));
							}else{
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.2f , this._colorCodeG[4] * 1.2f , this._colorCodeB[4] * 1.2f));
							}
            }else if(this._defaultMaterials[j].name.IndexOf("JKR") >= 0){
                // JKR materials ignore the color code and get a fixed red, with an emission above
                // 1 on the red channel.
                this._defaultMaterials[j].color = new Color( 1f , 0f , 0f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 1.8f , 0f , 0f ) );
            }
            yield return null;
        }

				// Writes the tinted array back only after every material has been handled.
				if(this._skining){
					this._renderer.materials = this._defaultMaterials;
				}else{
					this._renderer2.materials = this._defaultMaterials;
				}

				// lightEmittion is started by name, so it must exist as a coroutine on this class
				// under exactly that string. It runs only when all four conditions hold at this
				// moment.
				if(commonVariables._currentPlace == 1 && this._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
					this.StartCoroutine("lightEmittion");
				}

				// In always-repaint mode the coroutine ends without clearing _colorRefreshSw or
				// _refreshColorOnce, so both keep whatever values they had.
				if(commonVariables._alwaysRepaintMode)yield break;

        // The flags are cleared one second after the write-back, not immediately.
        yield return new WaitForSeconds(1f);
        this._status._colorRefreshSw = false;
        this._refreshColorOnce = false;

    }

    /// <summary>
    /// Same parse and tint steps as drawColorByMaterials. However, it edits the existing
    /// _defaultMaterials array without reading it from the renderer again, so it depends on an
    /// earlier coroutine having filled that array.
    /// </summary>
    IEnumerator drawColorByShader()
    {
				if(this._colorcodeLog == this._buildingData._colorCode){
					this._refreshColorOnce = false;
					this._status._colorRefreshSw = false;
					yield break;
				}
        for (int i = 0; i < 5; i++)
        {
            this._colorCodeR[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
            this._colorCodeG[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
            this._colorCodeB[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
        }

        // If _defaultMaterials is empty, the loop yields no frames and the write-back and flag
        // handling run in the same frame.
        for (int j = 0; j < this._defaultMaterials.Length; j++)
        {
            if (this._defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[0], this._colorCodeG[0], this._colorCodeB[0]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[1], this._colorCodeG[1], this._colorCodeB[1]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[2], this._colorCodeG[2], this._colorCodeB[2]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[3], this._colorCodeG[3], this._colorCodeB[3]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[4], this._colorCodeG[4], this._colorCodeB[4]);
							if(this._brighter){
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.8f , this._colorCodeG[4] * 1.8f , this._colorCodeB[4] * 1.8f));
							}else{
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.2f , this._colorCodeG[4] * 1.2f , this._colorCodeB[4] * 1.2f));
							}
            }else if(this._defaultMaterials[j].name.IndexOf("JKR") >= 0){
                this._defaultMaterials[j].color = new Color( 1f , 0f , 0f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 1.8f , 0f , 0f ) );

            }
            yield return null;
        }

				if(this._skining){
					this._renderer.materials = this._defaultMaterials;
				}else{
					this._renderer2.materials = this._defaultMaterials;
				}

				if(commonVariables._currentPlace == 1 && this._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
					this.StartCoroutine("lightEmittion");
				}

				if(commonVariables._alwaysRepaintMode)yield break;

        yield return new WaitForSeconds(1f);
        this._status._colorRefreshSw = false;
        this._refreshColorOnce = false;
    }

    /// <summary>
    /// Works like drawColorByShader, with a softer red for JKR materials and an extra TRSP slot.
    /// </summary>
    IEnumerator drawColorByShaderTransparent()
    {
				if(this._colorcodeLog == this._buildingData._colorCode){
					this._refreshColorOnce = false;
					this._status._colorRefreshSw = false;
					yield break;
				}
        for (int i = 0; i < 5; i++)
        {
            this._colorCodeR[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
            this._colorCodeG[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
            this._colorCodeB[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
        }

        for (int j = 0; j < this._defaultMaterials.Length; j++)
        {
            if (this._defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[0], this._colorCodeG[0], this._colorCodeB[0]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[1], this._colorCodeG[1], this._colorCodeB[1]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[2], this._colorCodeG[2], this._colorCodeB[2]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[3], this._colorCodeG[3], this._colorCodeB[3]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                this._defaultMaterials[j].color = new Color(this._colorCodeR[4], this._colorCodeG[4], this._colorCodeB[4]);
							if(this._brighter){
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.8f , this._colorCodeG[4] * 1.8f , this._colorCodeB[4] * 1.8f));
							}else{
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.2f , this._colorCodeG[4] * 1.2f , this._colorCodeB[4] * 1.2f));
							}
            }else if(this._defaultMaterials[j].name.IndexOf("JKR") >= 0){
                // This softer red, (1, 0.2, 0.2) with a (1.3, 0.3, 0.3) emission, replaces the
                // pure red used by the first two variants.
                this._defaultMaterials[j].color = new Color( 1f , 0.2f , 0.2f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 1.3f , 0.3f , 0.3f ) );

            }else if(this._defaultMaterials[j].name.IndexOf("TRSP") >= 0){
                // TRSP materials become black at half alpha, and their emission is zeroed so they
                // do not glow. The half alpha only shows if the material uses a blending mode,
                // such as the one drawDefaultEnumerator sets.
                this._defaultMaterials[j].color = new Color( 0f , 0f , 0f , 0.5f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 0f , 0f , 0f ) );

            }
            yield return null;
        }

				if(this._skining){
					this._renderer.materials = this._defaultMaterials;
				}else{
					this._renderer2.materials = this._defaultMaterials;
				}

				if(commonVariables._currentPlace == 1 && this._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
					this.StartCoroutine("lightEmittion");
				}

				if(commonVariables._alwaysRepaintMode)yield break;

        yield return new WaitForSeconds(1f);
        this._status._colorRefreshSw = false;
        this._refreshColorOnce = false;
    }

    /// <summary>
    /// Adds per-slot _Metallic and _Glossiness values on top of the drawColorByShaderTransparent
    /// tinting.
    /// </summary>
    IEnumerator drawColorByShader2()
    {
				if(this._colorcodeLog == this._buildingData._colorCode){
					this._refreshColorOnce = false;
					this._status._colorRefreshSw = false;
					yield break;
				}
        for (int i = 0; i < 5; i++)
        {
            this._colorCodeR[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
            this._colorCodeG[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
            this._colorCodeB[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
        }

        for (int j = 0; j < this._defaultMaterials.Length; j++)
        {
            if (this._defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                // Each slot has its own fixed metallic and smoothness pair, for example 0.55 and
                // 0.98 for slot 1 and 0.8 and 0.438 for slot 4.
                this._defaultMaterials[j].SetFloat("_Metallic", 0.55f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.98f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[0], this._colorCodeG[0], this._colorCodeB[0]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.55f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 1f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[1], this._colorCodeG[1], this._colorCodeB[1]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.7f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.85f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[2], this._colorCodeG[2], this._colorCodeB[2]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.8f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.438f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[3], this._colorCodeG[3], this._colorCodeB[3]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.7f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 1f);
                // Only slot 5 has specular highlights turned off in this variant.
                // drawColorByShader3 turns them off for every material.
                this._defaultMaterials[j].SetFloat("_SpecularHighlights", 0f);
                this._defaultMaterials[j].SetFloat("_GlossyReflections", 0f);
                //light
							if(this._brighter){
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.8f , this._colorCodeG[4] * 1.8f , this._colorCodeB[4] * 1.8f));
							}else{
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.2f , this._colorCodeG[4] * 1.2f , this._colorCodeB[4] * 1.2f));
							}
                this._defaultMaterials[j].color = new Color(this._colorCodeR[4], this._colorCodeG[4], this._colorCodeB[4]);


            }else if(this._defaultMaterials[j].name.IndexOf("JKR") >= 0){
                this._defaultMaterials[j].color = new Color( 1f , 0.2f , 0.2f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 1.3f , 0.3f , 0.3f ) );
            }else if(this._defaultMaterials[j].name.IndexOf("TRSP") >= 0){
                this._defaultMaterials[j].color = new Color( 0f , 0f , 0f , 0.5f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 0f , 0f , 0f ) );
            }

            // Applied after the if/else chain, so every material, including untagged ones, has
            // _GlossyReflections set to 0.
            this._defaultMaterials[j].SetFloat("_GlossyReflections", 0f);
            yield return null;
        }

				if(this._skining){
					this._renderer.materials = this._defaultMaterials;
				}else{
					this._renderer2.materials = this._defaultMaterials;
				}

				if(commonVariables._currentPlace == 1 && this._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
					this.StartCoroutine("lightEmittion");
				}

				if(commonVariables._alwaysRepaintMode)yield break;

        yield return new WaitForSeconds(1f);
        this._status._colorRefreshSw = false;
        this._refreshColorOnce = false;

    }

    /// <summary>
    /// Identical to drawColorByShader2, except that _SpecularHighlights is also zeroed for every
    /// material after the name checks.
    /// </summary>
    IEnumerator drawColorByShader3()
    {
				if(this._colorcodeLog == this._buildingData._colorCode){
					this._refreshColorOnce = false;
					this._status._colorRefreshSw = false;
					yield break;
				}
        for (int i = 0; i < 5; i++)
        {
            this._colorCodeR[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9, 3)) / 100f;
            this._colorCodeG[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 3, 3)) / 100f;
            this._colorCodeB[i] = float.Parse(this._buildingData._colorCode.Substring(i * 9 + 6, 3)) / 100f;
        }

        for (int j = 0; j < this._defaultMaterials.Length; j++)
        {
            if (this._defaultMaterials[j].name.IndexOf("color1") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.55f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.98f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[0], this._colorCodeG[0], this._colorCodeB[0]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color2") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.55f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 1f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[1], this._colorCodeG[1], this._colorCodeB[1]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color3") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.7f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.85f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[2], this._colorCodeG[2], this._colorCodeB[2]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color4") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.8f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 0.438f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[3], this._colorCodeG[3], this._colorCodeB[3]);
            }
            else if (this._defaultMaterials[j].name.IndexOf("color5") >= 0)
            {
                this._defaultMaterials[j].SetFloat("_Metallic", 0.7f);
                this._defaultMaterials[j].SetFloat("_Glossiness", 1f);
                this._defaultMaterials[j].SetFloat("_SpecularHighlights", 0f);
                this._defaultMaterials[j].SetFloat("_GlossyReflections", 0f);
                this._defaultMaterials[j].color = new Color(this._colorCodeR[4], this._colorCodeG[4], this._colorCodeB[4]);
							if(this._brighter){
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.8f , this._colorCodeG[4] * 1.8f , this._colorCodeB[4] * 1.8f));
							}else{
								this._defaultMaterials[j].SetColor("_EmissionColor", new Color(this._colorCodeR[4] * 1.2f , this._colorCodeG[4] * 1.2f , this._colorCodeB[4] * 1.2f));
							}
            }else if(this._defaultMaterials[j].name.IndexOf("JKR") >= 0){
                this._defaultMaterials[j].color = new Color( 1f , 0.2f , 0.2f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 1.3f , 0.3f , 0.3f ) );

            }else if(this._defaultMaterials[j].name.IndexOf("TRSP") >= 0){
                this._defaultMaterials[j].color = new Color( 0f , 0f , 0f , 0.5f );
                this._defaultMaterials[j].SetColor( "_EmissionColor" , new Color( 0f , 0f , 0f ) );

            }

            // These two writes run for every material regardless of which branch matched,
            // repeating the slot 5 settings for that slot.
            this._defaultMaterials[j].SetFloat("_SpecularHighlights", 0f);
            this._defaultMaterials[j].SetFloat("_GlossyReflections", 0f);
            yield return null;
        }

				if(this._skining){
					this._renderer.materials = this._defaultMaterials;
				}else{
					this._renderer2.materials = this._defaultMaterials;
				}


				if(commonVariables._currentPlace == 1 && this._status._myNumber == 0 && !config._debugRaceMode && commonVariables._cv_raceStatus < 2){
					this.StartCoroutine("lightEmittion");
				}

				if(commonVariables._alwaysRepaintMode)yield break;

        // After the one-second pause both flags are cleared together, matching the other drawColor
        // coroutines.
        yield return new WaitForSeconds(1f);
        this._status._colorRefreshSw = false;
        this._refreshColorOnce = false;
    }
}
