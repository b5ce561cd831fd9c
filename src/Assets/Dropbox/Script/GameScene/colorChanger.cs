/*
 * Repaints a building model's materials from a five-slot colour code, using three coroutine
 * variants that differ only in how materials whose names contain "TRSP" are styled. Each variant
 * first checks whether _colorcodeLog already equals _buildingData._colorCode, and if so stops
 * there. Otherwise it parses the code into the shared _colorCodeR/G/B arrays and restyles
 * _defaultMaterials one per frame. It then hands the array to the renderer that _skining selects
 * and may start the lightEmittion coroutine. Unless commonVariables._alwaysRepaintMode is set, it
 * waits one second and then clears _status._colorRefreshSw and _refreshColorOnce.
 */
#pragma warning disable 163
using UnityEngine;
using System.Collections;

public partial class colorChanger : MonoBehaviour {

	//--カラーコードの塗り替え処理(半透明パーツ:モード2)
	public IEnumerator refreshColorFade () {

		int i;
		// When the code is unchanged nothing is repainted, and both refresh flags are cleared at
		// once, skipping the one-second wait used on the normal path.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// The code holds five 9-digit slots, one per colour, with three digits per channel read as
		// hundredths: the slot "100050025" gives R 1.00, G 0.50, B 0.25, and slot i starts at
		// character i*9. A code shorter than 45 characters makes Substring throw, and a
		// non-numeric group makes float.Parse throw; either ends the coroutine before any material
		// changes and leaves both flags set.
		for(i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9),3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 3,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 6,3)) / 100;
		}
		for(i=0; i< _defaultMaterials.Length ; i++){
			Material material = _defaultMaterials[i];
			// Branches are tested in order and the first substring match wins, so a name such as
			// "color12" takes the color1 branch, and a name containing both "color2" and "TRSP" is
			// styled only as color2. Materials matching no branch are left as they are.
			if(material.name.IndexOf("color1") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",0.98F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(material.name.IndexOf("color2") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(material.name.IndexOf("color3") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",0.85F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(material.name.IndexOf("color4") >= 0){
				material.SetFloat("_Metallic",0.8F);
				material.SetFloat("_Glossiness",0.438F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(material.name.IndexOf("color5") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",0F);
				material.SetFloat("_GlossyReflections",0F);
				material.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				// Slot 5 also drives emission, scaled so it can go above 1: with _brighter set, R
				// 0.8 becomes 1.44, otherwise 0.96.
				float glow = _brighter ? 1.8F : 1.2F;
				material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * glow , _colorCodeG[4] * glow ,_colorCodeB[4] * glow ));
			}else if(material.name.IndexOf("JKR") >= 0){
				// JKR materials ignore the colour code and get a fixed red base with a stronger
				// red emission.
				material.color = new Color(1F,0.2F,0.2F);
				material.SetColor("_EmissionColor", new Color(1.3F , 0.3F ,0.3F ));
			}else if(material.name.IndexOf("TRSP") >= 0){
				// This fade variant keeps the material's current RGB and only sets alpha to 0.8,
				// so TRSP parts keep whatever tint they already had.
				Color mainColor = material.color;
				material.color = new Color(mainColor.r, mainColor.g, mainColor.b,0.8F);
				material.SetFloat("_SpecularHighlights",1);
				material.SetFloat("_GlossyReflections",1);
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_Mode",2);
			}
			// Yielding after each material spreads the loop over frames, one material per frame,
			// so a 12-material array takes 12 frames. The renderer receives the array only after
			// the whole loop has run.
			yield return null;
		}

		// _skining picks which renderer receives the edited array; the other renderer is not
		// touched.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		// lightEmittion starts only when the current place is 1, status number is 0, debug race
		// mode is off and race status is below 2. It is started by name, so this string must match
		// the method's name.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2){
			StartCoroutine("lightEmittion");
		}

		// With always-repaint mode on, the coroutine ends right after painting and never clears
		// the flags here. Otherwise the flags are cleared one second after the renderer gets its
		// materials.
		if(! commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	//--カラーコードの塗り替え処理(半透明パーツ:透過度0.5、モード4)
	public IEnumerator refreshColorHalfTransparent () {

		int i;
		// Same unchanged-code early return as in refreshColorFade: both flags are cleared with no
		// wait.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		// Same 45-character, five-slot parse as in refreshColorFade, with the same exceptions on
		// short or non-numeric codes.
		for(i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9),3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 3,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 6,3)) / 100;
		}
		for(i=0; i< _defaultMaterials.Length ; i++){
			Material material = _defaultMaterials[i];
			if(material.name.IndexOf("color1") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",0.98F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(material.name.IndexOf("color2") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(material.name.IndexOf("color3") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",0.85F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(material.name.IndexOf("color4") >= 0){
				material.SetFloat("_Metallic",0.8F);
				material.SetFloat("_Glossiness",0.438F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(material.name.IndexOf("color5") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",0F);
				material.SetFloat("_GlossyReflections",0F);
				material.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				float glow = _brighter ? 1.8F : 1.2F;
				material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * glow , _colorCodeG[4] * glow ,_colorCodeB[4] * glow ));
			}else if(material.name.IndexOf("JKR") >= 0){
				material.color = new Color(1F,0.2F,0.2F);
				material.SetColor("_EmissionColor", new Color(1.3F , 0.3F ,0.3F ));
			}else if(material.name.IndexOf("TRSP") >= 0){
				// The only difference from refreshColorFade: TRSP parts keep their RGB but get
				// alpha 0.5 and _Mode 4 in place of 0.8 and 2.
				Color mainColor = material.color;
				material.color = new Color(mainColor.r, mainColor.g, mainColor.b,0.5F);
				material.SetFloat("_SpecularHighlights",1);
				material.SetFloat("_GlossyReflections",1);
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_Mode",4);
			}
			yield return null;
		}

		// As in the other variants, _skining selects which renderer receives the array.
		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2){
			StartCoroutine("lightEmittion");
		}

		// Flags stay set when always-repaint mode is on; otherwise they are cleared after a
		// one-second wait.
		if(! commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

	//--カラーコードの塗り替え処理(半透明パーツはカラー3で塗る、モード0)
	public IEnumerator refreshColorOpaque () {

		int i;
		// Same unchanged-code early return as in the other two variants.
		if(_colorcodeLog == _buildingData._colorCode){
			_refreshColorOnce = false;
			_status._colorRefreshSw = false;
			yield break;
		}
		for(i=0;i<5;i++){
			_colorCodeR[i] = float.Parse(_buildingData._colorCode.Substring((i*9),3)) / 100;
			_colorCodeG[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 3,3)) / 100;
			_colorCodeB[i] = float.Parse(_buildingData._colorCode.Substring((i*9) + 6,3)) / 100;
		}
		for(i=0; i< _defaultMaterials.Length ; i++){
			Material material = _defaultMaterials[i];
			// Same first-match branch order as refreshColorFade, so every branch except TRSP gives
			// identical results.
			if(material.name.IndexOf("color1") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",0.98F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[0],_colorCodeG[0],_colorCodeB[0]);
			}else if(material.name.IndexOf("color2") >= 0){
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[1],_colorCodeG[1],_colorCodeB[1]);
			}else if(material.name.IndexOf("color3") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",0.85F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[2],_colorCodeG[2],_colorCodeB[2]);
			}else if(material.name.IndexOf("color4") >= 0){
				material.SetFloat("_Metallic",0.8F);
				material.SetFloat("_Glossiness",0.438F);
				material.SetFloat("_SpecularHighlights",1F);
				material.SetFloat("_GlossyReflections",1F);
				material.color = new Color(_colorCodeR[3],_colorCodeG[3],_colorCodeB[3]);
			}else if(material.name.IndexOf("color5") >= 0){
				material.SetFloat("_Metallic",0.7F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_SpecularHighlights",0F);
				material.SetFloat("_GlossyReflections",0F);
				material.color = new Color(_colorCodeR[4],_colorCodeG[4],_colorCodeB[4]);
				float glow = _brighter ? 1.8F : 1.2F;
				material.SetColor("_EmissionColor", new Color(_colorCodeR[4] * glow , _colorCodeG[4] * glow ,_colorCodeB[4] * glow ));
			}else if(material.name.IndexOf("JKR") >= 0){
				material.color = new Color(1F,0.2F,0.2F);
				material.SetColor("_EmissionColor", new Color(1.3F , 0.3F ,0.3F ));
			}else if(material.name.IndexOf("TRSP") >= 0){
				// In this variant TRSP parts drop their own RGB and take slot 3's colour, the same
				// one used by color3. For example, slot "070020010" gives R 0.70, G 0.20, B 0.10,
				// with alpha 0.5 and _Mode 0.
				material.color = new Color(_colorCodeR[2], _colorCodeG[2], _colorCodeB[2],0.5F);
				material.SetFloat("_SpecularHighlights",1);
				material.SetFloat("_GlossyReflections",1);
				material.SetFloat("_Metallic",0.55F);
				material.SetFloat("_Glossiness",1F);
				material.SetFloat("_Mode",0);
			}
			// One material per frame, as in the other variants.
			yield return null;
		}

		if(_skining){
			_renderer.materials = _defaultMaterials;
		}else{
			_renderer2.materials = _defaultMaterials;
		}
		// Same lightEmittion start condition, started by name.
		if(commonVariables._currentPlace == 1 && _status._myNumber == 0 && config._debugRaceMode == false && commonVariables._cv_raceStatus < 2){
			StartCoroutine("lightEmittion");
		}

		// Same closing step: the flags are cleared a second later only when always-repaint mode is
		// off.
		if(! commonVariables._alwaysRepaintMode){
			yield return new WaitForSeconds(1);
			_status._colorRefreshSw = false;
			_refreshColorOnce = false;
		}
	}

}
