/*
 * Three coroutines turn the color code string in _buildingData into up to nine RGB entries and
 * write them onto the materials in _defaultMaterials, picking each material's slot from a
 * substring of its name. refreshcolor sets colors plus the surface and blend settings,
 * refreshcolor2 drops those settings for the TRSP, LCD and METAL materials, and refreshcolor3
 * writes colors and emission only. Each one returns early when the code matches _colorcodeLog,
 * sets one material per frame, then hands the array to _renderer or _renderer2. It may start
 * lightEmittion, and unless _alwaysRepaintMode is on it clears _colorRefreshSw and
 * _refreshColorOnce one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class colorChanger : MonoBehaviour
{
		/// <summary>
		/// Full refresh: besides colors, sets metallic, gloss, specular and reflection values per
		/// material and puts TRSP materials into transparent blending.
		/// </summary>
		IEnumerator refreshcolor ()	// 色リフレッシュ
		{
				//-- Observer Playmode
				if (_colorcodeLog == _buildingData._colorCode) {
						// Both flags are cleared here as well as at the end, so an unchanged code
						// still ends the refresh request, just with no one-second wait.
						_refreshColorOnce = false;
						_status._colorRefreshSw = false;
						yield break;
				}
		
				// The code holds nine 9-digit entries (81 characters); entry j starts at j*9 and
				// its three 3-digit groups are R, G and B.
				for (int j = 0; j < 9; j++) {
						// Only fires on the first pass: 45 characters plus the 36 appended digits
						// gives 81, so the 72 check below is then skipped. The padded string is
						// written back into _buildingData, so the change outlasts this call.
						if (_buildingData._colorCode.Length == 45) {	// 夏３色→８色対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000090085060090080050000000000";
						}
						// A 72-character code gets one 9-digit entry appended, reaching the 81
						// that entry 8 needs. Any other length short of 81 makes Substring throw
						// once j reaches a missing entry.
						if (_buildingData._colorCode.Length == 72) {	// 秋　バージョン1.05→オレンジ追加対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000";
						}
			
						// Dividing by 100 maps three digits to a channel value, e.g. "100050000"
						// gives R 1.00, G 0.50, B 0.00; digits above 100 give values over 1. A
						// non-digit group makes float.Parse throw and ends the coroutine.
						_colorCodeR [j] = float.Parse (_buildingData._colorCode.Substring (j * 9, 3)) / 100;
						_colorCodeG [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 3, 3)) / 100;
						_colorCodeB [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 6, 3)) / 100;

				}
		
				// 色の適用
				for (int j = 0; j < _defaultMaterials.Length; j++) {
						// Branches test name substrings in order and the first match wins, so a
						// name containing both "color1" and "LCD" gets only the color1 settings;
						// names matching none are left as they are.
						if (_defaultMaterials [j].name.IndexOf ("color1") >= 0) {		// ベース色
								_defaultMaterials [j].SetFloat ("_Metallic", 0.55f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								// Entries 0 to 4 feed color1 to color5 in order; entry 5 goes to
								// LCD, 6 and 7 to METAL, and 8 to TRSP.
								_defaultMaterials [j].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
						} else if (_defaultMaterials [j].name.IndexOf ("color2") >= 0) {	// カスタム色1
								_defaultMaterials [j].SetFloat ("_Metallic", 0.55f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
						} else if (_defaultMaterials [j].name.IndexOf ("color3") >= 0) {	// カスタム色2
								_defaultMaterials [j].SetFloat ("_Metallic", 0.7f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 0.85f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
						} else if (_defaultMaterials [j].name.IndexOf ("color4") >= 0) {	// カスタム色3
								_defaultMaterials [j].SetFloat ("_Metallic", 0.8f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 0.43f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
						} else if (_defaultMaterials [j].name.IndexOf ("color5") >= 0) {	// 打ち込み色
								_defaultMaterials [j].SetFloat ("_Metallic", 0.7f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 0);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 0);
								_defaultMaterials [j].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
								// Emission is entry 4 scaled up, e.g. a channel of 0.50 gives 0.90
								// emission when _brighter is set and 0.60 otherwise.
								if (_brighter == true) {
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));	// 明るくする場合
								} else {
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));	// 暗い場合
								}
						} else if (_defaultMaterials [j].name.IndexOf ("JKR") >= 0) {	// JKRマーク
								// JKR materials get fixed values and ignore the color code.
								_defaultMaterials [j].color = new Color (1f, 0.2f, 0.2f);
								_defaultMaterials [j].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
						} else if (_defaultMaterials [j].name.IndexOf ("TRSP") >= 0) {	// 透明カバー
								// These settings match the Standard shader's Transparent mode:
								// blend by source alpha, no depth writes, premultiplied alpha
								// keyword, and the transparent render queue 3000. Setting _Mode
								// alone does not change how the shader blends, so each value is
								// written here.
								_defaultMaterials [j].SetFloat ("_Mode", 3);
								// Nexus5XでshaderForceLoadingがうまくいかないのでここに設定を移管
								_defaultMaterials [j].SetInt ("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);	
								_defaultMaterials [j].SetInt ("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
								_defaultMaterials [j].SetInt ("_ZWrite", 0);
								_defaultMaterials [j].DisableKeyword ("_ALPHATEST_ON");
								_defaultMaterials [j].DisableKeyword ("_ALPHABLEND_ON");
								_defaultMaterials [j].EnableKeyword ("_ALPHAPREMULTIPLY_ON");
								_defaultMaterials [j].renderQueue = 3000;
			
								_defaultMaterials [j].SetFloat ("_Metallic", 0.6f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1f);
								// Entry 8 with alpha 0.7, so the cover stays partly see-through.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [8], _colorCodeG [8], _colorCodeB [8], 0.7f));
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
						} else if (_defaultMaterials [j].name.IndexOf ("LCD") >= 0) {	// LEDマトリックス
								_defaultMaterials [j].SetFloat ("_Metallic", 0f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1);
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [5], _colorCodeG [5], _colorCodeB [5]));
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 0f);
						} else if (_defaultMaterials [j].name.IndexOf ("METAL") >= 0) {	// メタル
								_defaultMaterials [j].SetFloat ("_Glossiness", 0.8f);
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [6], _colorCodeG [6], _colorCodeB [6], 1f));
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								// METAL takes two entries: 6 for the main color and 7 for
								// _SpecColor.
								_defaultMaterials [j].SetColor ("_SpecColor", new Color (_colorCodeR [7], _colorCodeG [7], _colorCodeB [7], 1f));
						}
						// Yields after each material, so a renderer with n materials needs at
						// least n frames before the array is handed over below.
						yield return null;
				}
				
				// マテリアル再設定
				if (_skining) {
						// The renderer only gets the array after every material has been set;
						// _skining chooses which of the two renderers receives it.
						_renderer.materials = _defaultMaterials;
				} else {
						_renderer2.materials = _defaultMaterials;
				}
		
		
		//--レースオブジェクトの場合、パトランプを光らせる
				if ((commonVariables._currentPlace == 1) && (_status._myNumber == 0)) {
						// lightEmittion is started by name, so renaming that coroutine breaks this
						// call without a compile error.
						if ((!config._debugRaceMode) && (commonVariables._cv_raceStatus < 2)) {
								StartCoroutine ("lightEmittion");
						}
				}
		
				if (commonVariables._alwaysRepaintMode == false) {
						// While _alwaysRepaintMode is on, the flags are not cleared here and stay
						// as they were when this coroutine started.
						yield return new WaitForSeconds (1.0f);		//1秒間待ってリフレッシュフラグをOFFにする
						_status._colorRefreshSw = false;
						_refreshColorOnce = false;
				}
		}
		
		/// <summary>
		/// Same parsing and flag handling as refreshcolor; color1 to color5 and JKR get the full
		/// settings, but TRSP, LCD and METAL get only their colors.
		/// </summary>
		IEnumerator refreshcolor2 ()	// 色リフレッシュ
		{
				//-- Observer Playmode 
				if (_colorcodeLog == _buildingData._colorCode) {
						// Unchanged code: flags are cleared at once and nothing is written.
						_refreshColorOnce = false;
						_status._colorRefreshSw = false;
						yield break;
				}
	
				// Same 45-to-81 and 72-to-81 padding and 9-digit parsing as in refreshcolor, again
				// saved back into _buildingData.
				for (int j = 0; j < 9; j++) {
						if (_buildingData._colorCode.Length == 45) {	// 夏３色→８色対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000090085060090080050000000000";
						}
						if (_buildingData._colorCode.Length == 72) {	// 秋　バージョン1.05→オレンジ追加対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000";
						}
		
						// Three digits over 100 per channel, e.g. "085" gives 0.85.
						_colorCodeR [j] = float.Parse (_buildingData._colorCode.Substring (j * 9, 3)) / 100;
						_colorCodeG [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 3, 3)) / 100;
						_colorCodeB [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 6, 3)) / 100;
				}
	
				// 色の適用
				for (int j = 0; j < _defaultMaterials.Length; j++) {
						// First matching name substring wins, in the same order and with the same
						// entry mapping as refreshcolor.
						if (_defaultMaterials [j].name.IndexOf ("color1") >= 0) {		// ベース色
								_defaultMaterials [j].SetFloat ("_Metallic", 0.55f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
						} else if (_defaultMaterials [j].name.IndexOf ("color2") >= 0) {	// カスタム色1
								_defaultMaterials [j].SetFloat ("_Metallic", 0.55f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
						} else if (_defaultMaterials [j].name.IndexOf ("color3") >= 0) {	// カスタム色2
								_defaultMaterials [j].SetFloat ("_Metallic", 0.7f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 0.85f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
						} else if (_defaultMaterials [j].name.IndexOf ("color4") >= 0) {	// カスタム色3
								_defaultMaterials [j].SetFloat ("_Metallic", 0.8f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 0.43f);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 1f);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 1f);
								_defaultMaterials [j].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
						} else if (_defaultMaterials [j].name.IndexOf ("color5") >= 0) {	// 打ち込み色
								_defaultMaterials [j].SetFloat ("_Metallic", 0.7f);
								_defaultMaterials [j].SetFloat ("_Glossiness", 1);
								_defaultMaterials [j].SetFloat ("_SpecularHighlights", 0);
								_defaultMaterials [j].SetFloat ("_GlossyReflections", 0);
								_defaultMaterials [j].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
								if (_brighter == true) {
										// Emission from entry 4 times 1.8 or 1.2, as in
										// refreshcolor.
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));	// 明るくする場合
								} else {
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));	// 暗い場合
								}
						} else if (_defaultMaterials [j].name.IndexOf ("JKR") >= 0) {	// JKRマーク
								_defaultMaterials [j].color = new Color (1f, 0.2f, 0.2f);
								_defaultMaterials [j].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
						} else if (_defaultMaterials [j].name.IndexOf ("TRSP") >= 0) {	// 透明カバー
				// Only the tint and 0.7 alpha change here; blend mode, depth writes, keywords and
				// render queue keep whatever values the material already has.
				_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [8], _colorCodeG [8], _colorCodeB [8], 0.7f));
						} else if (_defaultMaterials [j].name.IndexOf ("LCD") >= 0) {	// LEDマトリックス
								// Only the LCD color changes; metallic, gloss and reflection
								// settings stay as they were.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [5], _colorCodeG [5], _colorCodeB [5]));
						} else if (_defaultMaterials [j].name.IndexOf ("METAL") >= 0) {	// メタル
								// Color from entry 6 and _SpecColor from entry 7, without touching
								// gloss or highlights.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [6], _colorCodeG [6], _colorCodeB [6], 1f));
								_defaultMaterials [j].SetColor ("_SpecColor", new Color (_colorCodeR [7], _colorCodeG [7], _colorCodeB [7], 1f));
						}
						// One material per frame before the array is assigned.
						yield return null;
				}
		
				// マテリアル再設定
				if (_skining) {
						// Same choice of renderer by _skining as in refreshcolor.
						_renderer.materials = _defaultMaterials;
				} else {
						_renderer2.materials = _defaultMaterials;
				}
				// Same conditions for starting lightEmittion as in refreshcolor.
				if ((commonVariables._currentPlace == 1) && (_status._myNumber == 0)) {
						if ((!config._debugRaceMode) && (commonVariables._cv_raceStatus < 2)) {
								StartCoroutine ("lightEmittion");
						}
				}
				// One-second delay before the flags clear, skipped in always-repaint mode.
				if (commonVariables._alwaysRepaintMode == false) {
						yield return new WaitForSeconds (1.0f);		//1秒間待ってリフレッシュフラグをOFFにする
						_status._colorRefreshSw = false;
						_refreshColorOnce = false;
				}
		}
		
		/// <summary>
		/// Colors only: no material gets metallic, gloss, highlight, reflection or blend settings,
		/// so it relies on those having been set before.
		/// </summary>
		IEnumerator refreshcolor3 ()	// 色リフレッシュ（色のみ）
		{
				// Same early exit on an unchanged code as the other two coroutines.
				if (_colorcodeLog == _buildingData._colorCode) {
						_refreshColorOnce = false;
						_status._colorRefreshSw = false;
						yield break;
				}
	
				// Same padding to 81 characters and per-entry parsing as above.
				for (int j = 0; j < 9; j++) {
						if (_buildingData._colorCode.Length == 45) {	// 夏３色→８色対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000090085060090080050000000000";
						}
						if (_buildingData._colorCode.Length == 72) {	// 秋　バージョン1.05→オレンジ追加対策
								_buildingData._colorCode = _buildingData._colorCode + "000000000";
						}
		
						// Entry j's red channel is digits j*9 to j*9+2 divided by 100.
						_colorCodeR [j] = float.Parse (_buildingData._colorCode.Substring (j * 9, 3)) / 100;
						_colorCodeG [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 3, 3)) / 100;
						_colorCodeB [j] = float.Parse (_buildingData._colorCode.Substring (j * 9 + 6, 3)) / 100;
				}
	
				// 色の適用
				for (int j = 0; j < _defaultMaterials.Length; j++) {
						// Same name-substring order and entry mapping as refreshcolor.
						if (_defaultMaterials [j].name.IndexOf ("color1") >= 0) {		// ベース色
								_defaultMaterials [j].color = new Color (_colorCodeR [0], _colorCodeG [0], _colorCodeB [0]);
						} else if (_defaultMaterials [j].name.IndexOf ("color2") >= 0) {	// カスタム色1
								_defaultMaterials [j].color = new Color (_colorCodeR [1], _colorCodeG [1], _colorCodeB [1]);
						} else if (_defaultMaterials [j].name.IndexOf ("color3") >= 0) {	// カスタム色2
								_defaultMaterials [j].color = new Color (_colorCodeR [2], _colorCodeG [2], _colorCodeB [2]);
						} else if (_defaultMaterials [j].name.IndexOf ("color4") >= 0) {	// カスタム色3
								_defaultMaterials [j].color = new Color (_colorCodeR [3], _colorCodeG [3], _colorCodeB [3]);
						} else if (_defaultMaterials [j].name.IndexOf ("color5") >= 0) {	// 打ち込み色
								_defaultMaterials [j].color = new Color (_colorCodeR [4], _colorCodeG [4], _colorCodeB [4]);
								// color5 still gets its emission here, scaled by 1.8 or 1.2 from
								// entry 4.
								if (_brighter == true) {
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.8f, _colorCodeG [4] * 1.8f, _colorCodeB [4] * 1.8f));	// 明るくする場合
								} else {
										_defaultMaterials [j].SetColor ("_EmissionColor", new Color (_colorCodeR [4] * 1.2f, _colorCodeG [4] * 1.2f, _colorCodeB [4] * 1.2f));	// 暗い場合
								}
						} else if (_defaultMaterials [j].name.IndexOf ("JKR") >= 0) {	// JKRマーク
								// JKR keeps its fixed red color and emission.
								_defaultMaterials [j].color = new Color (1f, 0.2f, 0.2f);
								_defaultMaterials [j].SetColor ("_EmissionColor", new Color (1.3f, 0.3f, 0.3f));
						} else if (_defaultMaterials [j].name.IndexOf ("TRSP") >= 0) {	// 透明カバー
								// TRSP tint from entry 8 with alpha 0.7; how that alpha shows
								// depends on the blend state the material already has.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [8], _colorCodeG [8], _colorCodeB [8], 0.7f));
						} else if (_defaultMaterials [j].name.IndexOf ("LCD") >= 0) {	// LEDマトリックス
								// LCD color from entry 5.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [5], _colorCodeG [5], _colorCodeB [5]));
						} else if (_defaultMaterials [j].name.IndexOf ("METAL") >= 0) {	// メタル
								// METAL color from entry 6 and specular color from entry 7.
								_defaultMaterials [j].SetColor ("_Color", new Color (_colorCodeR [6], _colorCodeG [6], _colorCodeB [6], 1f));
								_defaultMaterials [j].SetColor ("_SpecColor", new Color (_colorCodeR [7], _colorCodeG [7], _colorCodeB [7], 1f));
						}
						// Yields once per material before the renderer is updated.
						yield return null;
				}
		
				// マテリアル再設定
				if (_skining) {
						// Array goes to _renderer or _renderer2 depending on _skining.
						_renderer.materials = _defaultMaterials;
				} else {
						_renderer2.materials = _defaultMaterials;
				}
				// lightEmittion starts only when all four conditions hold.
				if ((commonVariables._currentPlace == 1) && (_status._myNumber == 0)) {
						if ((!config._debugRaceMode) && (commonVariables._cv_raceStatus < 2)) {
								StartCoroutine ("lightEmittion");
						}
				}
				// Flags clear after one second unless always-repaint mode is on.
				if (commonVariables._alwaysRepaintMode == false) {
						yield return new WaitForSeconds (1.0f);		//1秒間待ってリフレッシュフラグをOFFにする
						_status._colorRefreshSw = false;
						_refreshColorOnce = false;
				}
		}
}
