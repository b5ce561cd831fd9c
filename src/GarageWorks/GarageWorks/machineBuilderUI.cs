/*
 * Adds the garage's sky and lighting controls to the machineBuilderUI MonoBehaviour: a skybox
 * cycler, a sky rotation slider handler and a Light Settings panel. CycleSkybox steps a state
 * counter and swaps RenderSettings.skybox, the camera clear mode, the ambient mode and the
 * reflection probe's clear mode, then resets sky rotation and refreshes environment lighting. The
 * lighting panel is made by cloning the camera settings panel in EditLightSettingsPanel and then
 * renaming and repurposing its buttons and sliders in EditLightSettings, so the two must run in
 * that order. Each slider works on a 0–1 value that its handler scales to a light property. The
 * three colour sliders share _lightColorR/G/B and _lightColorRGB, and _lightControlSurface picks
 * whether they edit the light, fog, background or one of two floor materials.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class machineBuilderUI : MonoBehaviour
{
	#region Lighting and Sky
		/// <summary>
		/// The scene's skybox material, captured on the first CycleSkybox call; states 0 and 1
		/// restore it, so it has to be taken before any other material replaces
		/// RenderSettings.skybox.
		/// </summary>
		private Material _defaultSkyboxMat;
		/// <summary>
		/// Advances _skyboxState one step and applies that sky. States 0 and 1 use the cached
		/// default sky with skybox clearing and trilight ambient. Every other matched state assigns
		/// a different material and switches the camera and probe to solid-colour clearing with
		/// flat ambient. Afterwards the rotation is reset to zero and environment lighting is
		/// recomputed.
		/// </summary>
		public void CycleSkybox() 
		{
            // Only the first call stores the default, so later calls never cache one of the
            // materials this method creates.
            if(_defaultSkyboxMat == null){ _defaultSkyboxMat = RenderSettings.skybox; }
            // Highest state before wrapping: 13 with HD assets, otherwise 10, so the Ornatus,
            // Invasion and Orbit states 11–13 are only reached when _hdAssets is set.
            if(_hdAssets){ _skyboxNum = 13; }else{ _skyboxNum = 10; }
			// Without JKRunlocked, state 3 jumps straight to 5 and skips the OVERTURE state 4;
			// e.g. 3 becomes 5 rather than 4.
			if(!JKRunlocked && _skyboxState == 3){ _skyboxState += 2; }else{ _skyboxState++; }
			// Wraps past the top back to 0 (Original); e.g. without HD assets, state 10 steps to
			// 11, which exceeds 10 and becomes 0.
			if(_skyboxState > _skyboxNum) {_skyboxState = 0;}

			// Enhanced uses the same default sky, clear flags, ambient mode and probe settings as
			// Original; the two differ only in the label and in the ambientObjects call after the
			// chain.
			if (_skyboxState == 1){_skyboxUILabel.text = "Enhanced";
                RenderSettings.skybox = _defaultSkyboxMat;

                _mainCam.clearFlags = CameraClearFlags.Skybox;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
					// The probe clears with the sky and takes the camera's background colour,
					// matching the Original branch.
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.Skybox;
                    _garageItems._modProbe.backgroundColor = _mainCam.backgroundColor;

			}else if (_skyboxState == 2){_skyboxUILabel.text = "Sky";

                // Cubemap skies wrap a texture in a new material that uses Unity's built-in
                // Skybox/Cubemap shader; this texture comes from the asset bundle held in
                // _currentBundle rather than from Resources.
                Material skyboxMat = new Material(Shader.Find("Skybox/Cubemap"));
                skyboxMat.SetTexture("_Tex", _currentBundle.LoadAsset<Cubemap>("C07_skyboxMat_cubemap"));
                skyboxMat.SetColor("_Tint", new Color32(128,128,128,128));
                skyboxMat.SetFloat("_Exposure", 1f);
                RenderSettings.skybox = skyboxMat;

					// In this branch and the later ones, the camera and the reflection probe
					// switch to solid-colour clearing and ambient becomes a flat colour; these
					// three settings are the same in every branch from 2 through 99.
					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 3){_skyboxUILabel.text = "ForRacer";

                Material skyboxMat = new Material(Shader.Find("Skybox/Cubemap"));
                // A Resources path loads from assets built into the game, so this state does not
                // depend on _currentBundle.
                skyboxMat.SetTexture("_Tex", Resources.Load<Cubemap>("bg/c01/c1_cubemap"));
                skyboxMat.SetFloat("_Exposure", 0.5f);
                RenderSettings.skybox = skyboxMat;

					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 4){_skyboxUILabel.text = "[ff0000]OVERTURE[-]";

                // The bracketed hex tag in the label is NGUI colour markup, which shows the name
                // in red.
                Material skyboxMat = new Material(Shader.Find("Skybox/Cubemap"));
                skyboxMat.SetTexture("_Tex", Resources.Load<Cubemap>("bg/c01/c1x_cubemap"));
                skyboxMat.SetFloat("_Exposure", 0.71f);
                RenderSettings.skybox = skyboxMat;

					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 5){_skyboxUILabel.text = "Memoried";

                // This state copies an existing material instead of building one from a shader, so
                // its shader and other properties come from that asset and only tint and exposure
                // are overridden.
                Material skyboxMat = new Material(Resources.Load<Material>("models/course/materials/c03/bg/c3_sky"));
                skyboxMat.SetColor("_Tint", new Color32(128, 128, 128, 128));
                skyboxMat.SetFloat("_Exposure", 1.1f);
                RenderSettings.skybox = skyboxMat;

					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

            }else if (_skyboxState == 6){_skyboxUILabel.text = "Wonderland";

                // Same copy-and-override approach as the previous state, with a different tint.
                Material skyboxMat = new Material(Resources.Load<Material>("models/course/materials/c06/c6_sky"));
                skyboxMat.SetColor("_Tint", new Color32(138, 165, 174, 128));
                skyboxMat.SetFloat("_Exposure", 1.1f);
                RenderSettings.skybox = skyboxMat;

					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

            }
            else if (_skyboxState == 7) {_skyboxUILabel.text = "Sunset";

                Material skyboxMat = new Material(Shader.Find("Skybox/Cubemap"));
                skyboxMat.SetTexture("_Tex", _currentBundle.LoadAsset<Cubemap>("sunset_cubemap"));
                skyboxMat.SetColor("_Tint", new Color32(128,128,128,128));
                skyboxMat.SetFloat("_Exposure", 1f);
                RenderSettings.skybox = skyboxMat;

                _mainCam.clearFlags = CameraClearFlags.SolidColor;
                RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
                _garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 8) {_skyboxUILabel.text = "Galaxy";

				// Build6SideSkybox receives a colour name; states 8 to 10 differ only in that name
				// and their label.
				RenderSettings.skybox = Build6SideSkybox("Purple");

				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 9) {_skyboxUILabel.text = "Stars";

				RenderSettings.skybox = Build6SideSkybox("Pink");

				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 10) {_skyboxUILabel.text = "Nebula";

				RenderSettings.skybox = Build6SideSkybox("Green");

				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 11) {_skyboxUILabel.text = "Ornatus";

                Material OrnatusMat = new Material(Shader.Find("Skybox/Cubemap"));

                // The Ornatus, Invasion and Orbit cubemaps all come from _currentBundle, and these
                // states are only reachable when _hdAssets raises the cap to 13.
                OrnatusMat.SetTexture("_Tex", _currentBundle.LoadAsset<Cubemap>("Ornatus"));
				OrnatusMat.SetColor("_Tint", new Color32(128,128,128,128));
                OrnatusMat.SetFloat("_Exposure", 1f);

                RenderSettings.skybox = OrnatusMat;
					
				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 12) {_skyboxUILabel.text = "Invasion";

				Material InvasionMat = new Material(Shader.Find("Skybox/Cubemap"));

				InvasionMat.SetTexture("_Tex", _currentBundle.LoadAsset<Cubemap>("Invasion"));
				InvasionMat.SetColor("_Tint", new Color32(128,128,128,128));
				InvasionMat.SetFloat("_Exposure", 1f);

				RenderSettings.skybox = InvasionMat;

				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 13) {_skyboxUILabel.text = "Orbit";

				Material OrbitMat = new Material(Shader.Find("Skybox/Cubemap"));

				OrbitMat.SetTexture("_Tex", _currentBundle.LoadAsset<Cubemap>("Orbit"));
				OrbitMat.SetColor("_Tint", new Color32(128,128,128,128));
				OrbitMat.SetFloat("_Exposure", 1f);

				RenderSettings.skybox = OrbitMat;

				_mainCam.clearFlags = CameraClearFlags.SolidColor;
				RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
				_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else if (_skyboxState == 99){_skyboxUILabel.text = "Ambivalent";

                Material skyboxMat = new Material(Shader.Find("Skybox/Cubemap"));
                skyboxMat.SetTexture("_Tex", Resources.Load<Cubemap>("models/course/materials/c04/c4_skybox"));
                skyboxMat.SetFloat("_Exposure", 1.2f);
                RenderSettings.skybox = skyboxMat;

					_mainCam.clearFlags = CameraClearFlags.SolidColor;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.SolidColor;

			}else{_skyboxUILabel.text = "Original";
				// Any state not matched above, including 0 after wrapping, restores the cached
				// default sky.
				RenderSettings.skybox = _defaultSkyboxMat;

				_mainCam.clearFlags = CameraClearFlags.Skybox;
					RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
					_garageItems._modProbe.clearFlags = UnityEngine.Rendering.ReflectionProbeClearFlags.Skybox;
                    _garageItems._modProbe.backgroundColor = _mainCam.backgroundColor;

			}

			// ambientObjects gets true only in state 0, and that call is what separates Original
			// from Enhanced.
			if(_skyboxState != 0){ ambientObjects(false); }else{ ambientObjects(true); }

            // Each new sky starts unrotated, and the slider is zeroed too, so
            // camSettingsSkyboxRotation and the slider stay in agreement.
            RenderSettings.skybox.SetFloat("_Rotation", 0);

            _skyRotation.value = 0;

			// Recomputes environment lighting from the RenderSettings just changed, so ambient and
			// reflection data follow the new material and mode.
			DynamicGI.UpdateEnvironment();
		}
	#endregion

	#region Camera Settings Extended
		//Sky Rotation
		public void camSettingsSkyboxRotation()
		{
			// The 0–1 slider maps to 0–360 degrees; e.g. 0.25 gives 90. It rotates whichever
			// material is currently RenderSettings.skybox, so after CycleSkybox the rotation
			// starts again from zero.
			RenderSettings.skybox.SetFloat("_Rotation", _skyRotation.value * 360);

			// Formatted with one decimal; e.g. a slider at 0.25 gives "Sky Rotation: 90.0°".
			_valueCheckerVar = "Sky Rotation: " + (_skyRotation.value * 360).ToString("F1") + "°";
		}
		#endregion
		#region LightingSettings

            //Set up the lighting panel to make lighting changes
            public void EditLightSettingsPanel()
            {
                // Clones the camera settings panel as a sibling under the same parent.
                // EditLightSettings then reworks this clone, so this must be called first, and
                // _lightSettingsPanel holds the reference to it.
                _lightSettingsPanel = Instantiate(_cameraSettingPanel, _cameraSettingPanel.transform.parent.transform);
            }

            //Edits the panel just cloned to become the Lighting Settings panel
            public void EditLightSettings()
            {
                #region EditObjects
                    // The rename lets every GameObject.Find path below, all rooted at UI
                    // Root/currentLightSetting, reach the clone instead of the camera panel; those
                    // paths assume the clone's parent is UI Root.
                    _lightSettingsPanel.name = "currentLightSetting";

                    //change info text
                    GameObject.Find("UI Root/currentLightSetting/Container/info").GetComponent<UILabel>().text = "Light Settings";

                    //Change title bar text and color
                    GameObject.Find("UI Root/currentLightSetting/Container/bar (1)").GetComponent<UISprite>().color = new Color32(255, 0, 100, 255);

                    //Remove DOF Power button completely
                    Destroy(GameObject.Find("UI Root/currentLightSetting/Container/btn_dof"));

                    //btn_light becomes Pos 1/Custom button
                    GameObject buttonLightPos = GameObject.Find("UI Root/currentLightSetting/Container/btn_light");
                    buttonLightPos.transform.localPosition = new Vector3(-281f, 162f);
                    // Removing UILocalize stops NGUI localisation from driving this label, so the
                    // custom text set next is kept; each repurposed label below does the same.
                    Destroy(buttonLightPos.transform.GetChild(1).GetComponent<UILocalize>());
                    buttonLightPos.transform.GetChild(1).GetComponent<UILabel>().text = "Position";
                    _lightSettingLightLabel = buttonLightPos.transform.GetChild(0).GetComponent<UILabel>();
                    // The position button starts with the camera panel's light position text, with
                    // "pos 1" capitalised to "Pos 1"; any other text is copied as it is.
                    string lightPosText = _camSettingLightLabel.text;
                    if (lightPosText == "pos 1")
                    {
                        lightPosText = "Pos 1";
                    }
                    _lightSettingLightLabel.text = lightPosText;

                    //btn_bgcolor becomes Spotlight/Point/Directional button
                    _lightType = GameObject.Find("UI Root/currentLightSetting/Container/btn_bgcolor");
                    Destroy(_lightType.transform.GetChild(1).GetComponent<UILocalize>());
                    _lightType.transform.GetChild(1).GetComponent<UILabel>().text = "Type";
                    // EventDelegate.Set replaces the button's click handlers, so the cloned camera
                    // action no longer fires; each slider handler assigned below replaces its list
                    // in the same way.
                    EventDelegate.Set(_lightType.GetComponent<UIButton>().onClick, lightSettingType);
                    _lightTypeLabel = _lightType.transform.GetChild(0).GetComponent<UILabel>();
                    // The label starts at Spotlight; lightSettingReset, run at the end of setup,
                    // sets the light type to match.
                    _lightTypeLabel.text = "Spotlight";

                    //Change dof_vol into Light Range
                    _lightRange = GameObject.Find("UI Root/currentLightSetting/Container/btn_dof_vol");
                    _lightRange.transform.localPosition = new Vector3(_lightRange.transform.localPosition.x, 102f);
                    _lightRange.name = "btn_lightRange";
                    Destroy(_lightRange.GetComponent<UILocalize>());
                    _lightRange.GetComponent<UILabel>().text = "Range";
                    _lightRangeSlider = _lightRange.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightRangeSlider.onChange, lightSettingRange);
                    // The range slider covers 0–30: a light range of 15 shows as 0.5, and
                    // lightSettingRange multiplies back by 30.
                    _lightRangeSlider.value = _mainLight.range / 30f;

                    //Add Light Intensity
                    _lightIntensity = Instantiate(_lightRange, GameObject.Find("UI Root/currentLightSetting/Container").transform);
                    // The intensity row is a copy of the range row just configured, placed 60
                    // units below it; its name, text and handler are then overwritten.
                    _lightIntensity.transform.localPosition = new Vector3(_lightRange.transform.localPosition.x, 42f);
                    _lightIntensity.name = "btn_lightIntensity";
                    Destroy(_lightIntensity.GetComponent<UILocalize>());
                    _lightIntensity.GetComponent<UILabel>().text = "Intensity";
                    _lightIntensitySlider = _lightIntensity.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightIntensitySlider.onChange, lightSettingIntensity);
                    // The intensity slider covers 0–10: an intensity of 2 shows as 0.2.
                    _lightIntensitySlider.value = _mainLight.intensity / 10f;

                    //Change agl into Light Horizontal
                    _lightPosX = GameObject.Find("UI Root/currentLightSetting/Container/btn_agl");
                    _lightPosX.name = "btn_lpos_x";
                    // Moved up 10 units. The Up/Down, Forward/Back and both rotation rows are laid
                    // out from this row's new position at offsets of −50, −100, −150 and −200.
                    _lightPosX.transform.localPosition = new Vector3(_lightPosX.transform.localPosition.x, _lightPosX.transform.localPosition.y + 10);
                    Destroy(_lightPosX.GetComponent<UILocalize>());
                    _lightPosX.GetComponent<UILabel>().text = "Left/Right";
                    _lightPosXSlider = _lightPosX.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightPosXSlider.onChange, lightSettingPos);
                    // Position sliders cover −20 to 20 on each local axis: x = −20 gives 0, x = 0
                    // gives 0.5 and x = 20 gives 1. All three position sliders share
                    // lightSettingPos.
                    _lightPosXSlider.value = (_mainLight.transform.localPosition.x + 20) / 40;

                    //Change pov into Light Vertical
                    _lightPosY = GameObject.Find("UI Root/currentLightSetting/Container/btn_pov");
                    _lightPosY.name = "btn_lpos_y";
                    _lightPosY.transform.localPosition = new Vector3(_lightPosX.transform.localPosition.x, _lightPosX.transform.localPosition.y - 50f);
                    Destroy(_lightPosY.GetComponent<UILocalize>());
                    _lightPosY.GetComponent<UILabel>().text = "Up/Down";
                    _lightPosYSlider = _lightPosY.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightPosYSlider.onChange, lightSettingPos);
                    _lightPosYSlider.value = (_mainLight.transform.localPosition.y + 20) / 40;

                    //Change brightness into Light Z
                    _lightPosZ = GameObject.Find("UI Root/currentLightSetting/Container/btn_brightness");
                    _lightPosZ.name = "btn_lpos_z";
                    _lightPosZ.transform.localPosition = new Vector3(_lightPosX.transform.localPosition.x, _lightPosX.transform.localPosition.y - 100f);
                    Destroy(_lightPosZ.GetComponent<UILocalize>());
                    _lightPosZ.GetComponent<UILabel>().text = "Forward/Back";
                    _lightPosZSlider = _lightPosZ.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightPosZSlider.onChange, lightSettingPos);
                    _lightPosZSlider.value = (_mainLight.transform.localPosition.z + 20) / 40;

                    //Change contrast into Lighting Rotation
                    _lightRotX = GameObject.Find("UI Root/currentLightSetting/Container/btn_contrast");
                    _lightRotX.name = "btn_lrot_x";
                    _lightRotX.transform.localPosition = new Vector3(_lightPosX.transform.localPosition.x, _lightPosX.transform.localPosition.y - 150f);
                    Destroy(_lightRotX.GetComponent<UILocalize>());
                    _lightRotX.GetComponent<UILabel>().text = "Vertical Rotation";
                    _lightRotXSlider = _lightRotX.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightRotXSlider.onChange, lightSettingRot);
                    // Vertical rotation adds 90 to the local X angle as localEulerAngles reports
                    // it, then divides by 360; e.g. 30° gives 120/360 ≈ 0.333.
                    _lightRotXSlider.value = (_mainLight.transform.localEulerAngles.x + 90) / 360;

                    //Change bloom to Lighting Rotation
                    _lightRotY = GameObject.Find("UI Root/currentLightSetting/Container/btn_bloom");
                    _lightRotY.name = "btn_lrot_y";
                    _lightRotY.transform.localPosition = new Vector3(_lightPosX.transform.localPosition.x, _lightPosX.transform.localPosition.y - 200f);
                    Destroy(_lightRotY.GetComponent<UILocalize>());
                    _lightRotY.GetComponent<UILabel>().text = "Horizontal Rotation";
                    _lightRotYSlider = _lightRotY.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightRotYSlider.onChange, lightSettingRot);
                    // Horizontal rotation maps degrees straight to the slider; e.g. 180° gives
                    // 0.5. Both rotation sliders share lightSettingRot.
                    _lightRotYSlider.value = _mainLight.transform.localEulerAngles.y / 360;

                    //Light Color/Fog
                    GameObject buttonLightControl = GameObject.Find("UI Root/currentLightSetting/Container/btn_ssrr");
                    // The Control button, moved to the top, uses lightSettingControl to cycle
                    // which surface the colour sliders edit.
                    buttonLightControl.transform.localPosition = new Vector3(buttonLightControl.transform.localPosition.x, 227f);
                    Destroy(buttonLightControl.transform.GetChild(1).GetComponent<UILocalize>());
                    buttonLightControl.transform.GetChild(1).GetComponent<UILabel>().text = "Control";
                    EventDelegate.Set(buttonLightControl.GetComponent<UIButton>().onClick, lightSettingControl);
                    _lightControlLabel = buttonLightControl.transform.GetChild(0).GetComponent<UILabel>();
                    _lightControlLabel.text = "Light";

                    //Color Modifiers

                    //Red
                    _lightColR = Instantiate(_lightPosX, GameObject.Find("UI Root/currentLightSetting/Container").transform);
                    // Colour rows are copies of the Left/Right row, placed in their own column at
                    // 40-unit spacing (173, 133, 93).
                    _lightColR.transform.localPosition = new Vector3(391.8f, 173f);
                    _lightColR.name = "btn_lcol_R";
                    Destroy(_lightColR.GetComponent<UILocalize>());
                    _lightColR.GetComponent<UILabel>().text = "Red";
                    // This sprite two levels down is centred, shrunk by 6 in each dimension and
                    // tinted in its channel's colour; the green and blue rows repeat this.
                    UISprite lightColRSprite = _lightColR.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
                            lightColRSprite.pivot = UIWidget.Pivot.Center;
                            lightColRSprite.width -= 6;
                            lightColRSprite.height -= 6;
                            lightColRSprite.color = new Color32(255, 0, 100, 255);
                    // Initial channel values are the light colour's 0–1 floats;
                    // UpdateColorSliderValues, called at the end of EditLightSettings, recomputes
                    // them from _lightColorRGB.
                    _lightColorR = _mainLight.color.r;
                    _lightColRSlider = _lightColR.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightColRSlider.onChange, lightSettingColR);
                    _lightColRSlider.value = _lightColorR;

                    //Green
                    _lightColG = Instantiate(_lightPosX, GameObject.Find("UI Root/currentLightSetting/Container").transform);
                    _lightColG.transform.localPosition = new Vector3(391.8f, 133f);
                    _lightColG.name = "btn_lcol_G";
                    Destroy(_lightColG.GetComponent<UILocalize>());
                    _lightColG.GetComponent<UILabel>().text = "Green";
                    UISprite lightColGSprite = _lightColG.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
                            lightColGSprite.pivot = UIWidget.Pivot.Center;
                            lightColGSprite.width -= 6;
                            lightColGSprite.height -= 6;
                            lightColGSprite.color = new Color32(146, 255, 0, 255);
                    _lightColorG = _mainLight.color.g;
                    _lightColGSlider = _lightColG.transform.GetChild(0).GetComponent<UISlider>();
                    EventDelegate.Set(_lightColGSlider.onChange, lightSettingColG);
                    _lightColGSlider.value = _lightColorG;

                    //Blue
                    _lightColB = Instantiate(_lightPosX, GameObject.Find("UI Root/currentLightSetting/Container").transform);
                    _lightColB.transform.localPosition = new Vector3(391.8f, 93f);
                    _lightColB.name = "btn_lcol_B";
                    Destroy(_lightColB.GetComponent<UILocalize>());
                    _lightColB.GetComponent<UILabel>().text = "Blue";
                    UISprite lightColBSprite = _lightColB.transform.GetChild(0).transform.GetChild(1).GetComponent<UISprite>();
                            lightColBSprite.pivot = UIWidget.Pivot.Center;
                            lightColBSprite.width -= 6;
                            lightColBSprite.height -= 6;
                            lightColBSprite.color = new Color32(0, 202, 255, 255);
                    _lightColorB = _mainLight.color.b;
                    _lightColBSlider = _lightColB.transform.GetChild(0).GetComponent<UISlider>();
                    _lightColBSlider.value = _lightColorB;
                    EventDelegate.Set(_lightColBSlider.onChange, lightSettingColB);

                    //Reset
                    EventDelegate.Set(GameObject.Find("UI Root/currentLightSetting/Container/btn_reset").GetComponent<UIButton>().onClick, lightSettingReset);
                #endregion

                #region Settings
                    // Setup order: create the value checker, fill the colour sliders from
                    // _lightColorRGB, then run lightSettingReset, which restores position, type,
                    // colour and background and refills the sliders, and finally run
                    // lightSettingUpdatePos.
                    createValueCheckerLight();
                    UpdateColorSliderValues();
                    lightSettingReset();
                    lightSettingUpdatePos();

                    // Both the value text and the camera panel's value label start empty.
                    _valueCheckerVar = "";
                    _valueCheckerLabelCam.text = "";
                #endregion
            }
            /// <summary>
            /// Returns the panel's light to defaults: light type to Spotlight, colour to white, and
            /// fog matched to the background. The range and intensity sliders are only synced to
            /// the light's current values, not reset. _pauseLightUpdate stays true until the end.
            /// </summary>
            public void lightSettingReset()
            {
                _pauseLightUpdate = true;

                _currentLightPos = -1;
                camSettingLightPos();

                _lightRangeSlider.value = _mainLight.range / 30f;
                _lightIntensitySlider.value = _mainLight.intensity / 10f;

                _mainLight.color = Color.white;
                // −1 plus the increment in lightSettingType lands on 0, which is Spotlight.
                _mainLightCount = -1;
                lightSettingType();
                
                _currentBgCol = -1;
                camSettingBgCol();
                // Fog colour follows the background colour that camSettingBgCol just set, so the
                // two match after a reset.
                RenderSettings.fogColor = _mainCam.backgroundColor;

                //Color
                if(_lightControlSurface == 0)
                {
                    // The colour sliders are refilled from the selected surface; here surfaces 3
                    // and 4 read _daizaMat and _daizaMat2, and any other index leaves
                    // _lightColorRGB unchanged.
                    _lightColorRGB = _mainLight.color;
                }else if(_lightControlSurface == 1){
                    _lightColorRGB = RenderSettings.fogColor;
                }else if(_lightControlSurface == 2){
                    _lightColorRGB = _mainCam.backgroundColor;
                }else if(_lightControlSurface == 3){
                    _lightColorRGB = _daizaMat.color;
                }else if(_lightControlSurface == 4){
                    _lightColorRGB = _daizaMat2.color;
                }
                UpdateColorSliderValues();
                
                _pauseLightUpdate = false;
            }
            /// <summary>
            /// Cycles the main light through Spot (0), Point (1) and Directional (2); from 2 the
            /// increment gives 3, which wraps to 0 and Spot. Both the Type button and
            /// lightSettingReset call it.
            /// </summary>
            public void lightSettingType()
            {
                _mainLightCount++;
                if (_mainLightCount > 2) {
                    _mainLightCount = 0;
                    _mainLight.type = LightType.Spot;
                    _lightTypeLabel.text = "Spotlight";
                }else{
                    if (_mainLightCount == 0) {
                        _mainLight.type = LightType.Spot;
                        _lightTypeLabel.text = "Spotlight";
                    }else if (_mainLightCount == 1){
                        _mainLight.type = LightType.Point;
                        _lightTypeLabel.text = "Point";
                    }else if (_mainLightCount == 2){
                        _mainLight.type = LightType.Directional;
                        _lightTypeLabel.text = "Directional";
                    }
                }
            }
            /// <summary>
            /// The 0–1 slider scales to an intensity of 0–10; e.g. 0.35 gives 3.5. The value
            /// readout is refreshed afterwards.
            /// </summary>
            public void lightSettingIntensity()
            {
                _mainLight.intensity = _lightIntensitySlider.value * 10f;
                valueCheckerRIUpdate();
            }
            /// <summary>
            /// The 0–1 slider scales to a range of 0–30; e.g. 0.5 gives 15.
            /// </summary>
            public void lightSettingRange()
            {
                _mainLight.range = _lightRangeSlider.value * 30f;
                valueCheckerRIUpdate();
            }

            /// <summary>
            /// Pushes _lightColorRGB into the three channel fields and sliders, dividing 0–255
            /// channel values by 255; e.g. 255 becomes 1 and 128 becomes about 0.502.
            /// </summary>
            public void UpdateColorSliderValues()
            {
                _lightColorR = _lightColorRGB.r / 255f;
                _lightColorG = _lightColorRGB.g / 255f;
                _lightColorB = _lightColorRGB.b / 255f;
                _lightColRSlider.value = _lightColorR;
                _lightColGSlider.value = _lightColorG;
                _lightColBSlider.value = _lightColorB;
            }
            /// <summary>
            /// Steps _lightControlSurface through Light (0), Fog (1), Background (2), Floor Main
            /// (3) and Floor Sub (4), wrapping after 4. It loads that surface's current colour into
            /// _lightColorRGB so the sliders start from it.
            /// </summary>
            public void lightSettingControl()
            {
                _lightControlSurface++;
                if(_lightControlSurface > 4)
                {
                    _lightControlSurface = 0;
                    _lightControlLabel.text = "Light";
                    _lightColorRGB = _mainLight.color;
                }else if(_lightControlSurface == 0){
                    _lightControlLabel.text = "Light";
                    _lightColorRGB = _mainLight.color;
                }else if(_lightControlSurface == 1){
                    _lightControlLabel.text = "Fog";
                    _lightColorRGB = RenderSettings.fogColor;
                }else if(_lightControlSurface == 2){
                    _lightControlLabel.text = "Background";
                    _lightColorRGB = _mainCam.backgroundColor;
                }else if(_lightControlSurface == 3){
                    _lightControlLabel.text = "Floor Main";
                    // Floor materials are refreshed before reading. If _floorMatMain is still
                    // null, _lightColorRGB keeps the previous surface's colour and the sliders
                    // show that colour.
                    _garageItems.UpdateFloorMaterials();
                    if(_floorMatMain != null)
                    {
                        _lightColorRGB = _floorMatMain.color;
                    }
                }else if(_lightControlSurface == 4){
                    _lightControlLabel.text = "Floor Sub";
                    _garageItems.UpdateFloorMaterials();
                    if(_floorMatSub != null)
                    {
                        // lightSettingUpdateColor stores emission at 1.3 times the slider colour,
                        // so dividing by 1.3 recovers it; e.g. a stored 0.65 channel reads back as
                        // 0.5.
                        _lightColorRGB = _floorMatSub.GetColor("_EmissionColor") / 1.3f;
                    }
                }

                UpdateColorSliderValues();

                // Appends to the shared static debug text on every click, so the string grows with
                // each cycle.
                ModGarageItems._GarageItemsDebug += "\n\nControlSurface Debug\nCurrentSurface: " + _lightControlLabel.text + "(" + _lightControlSurface + ")\nRGB: " + _lightColorRGB.r + "," + _lightColorRGB.g + "," + _lightColorRGB.b;
            }
            /// <summary>
            /// Builds _lightColorRGB from the three channel fields and writes it to whichever
            /// surface _lightControlSurface selects. On the floor surfaces a null material is left
            /// alone, but UpdateFloorMaterials still runs.
            /// </summary>
            public void lightSettingUpdateColor()
            {
                // The byte cast truncates, so a slider at 0.5 gives 127, not 128. Alpha is always
                // fully opaque.
                _lightColorRGB = new Color32((byte)(_lightColorR * 255), (byte)(_lightColorG * 255), (byte)(_lightColorB * 255), 255);

                // Unlike the debug text in lightSettingControl, this string is overwritten on each
                // call rather than appended to.
                _debugUpdateCol = "\n\nColorAssign Debug\nCurrentSurface: " + _lightControlLabel.text + "(" + _lightControlSurface + ")\nRGB: " + _lightColorRGB.r + "," + _lightColorRGB.g + "," + _lightColorRGB.b;
                
                if(_lightControlSurface == 0)
                {
                    _mainLight.color = _lightColorRGB;
                }else if(_lightControlSurface == 1){
                    RenderSettings.fogColor = _lightColorRGB;
                }else if(_lightControlSurface == 2){
                    _mainCam.backgroundColor = _lightColorRGB;
                }else if(_lightControlSurface == 3){
                    if(_floorMatMain != null)
                    {
                        _floorMatMain.SetColor("_Color", _lightColorRGB);
                    }
                    // Called after the _Color write so the garage items pick up the new floor
                    // colour.
                    _garageItems.UpdateFloorMaterials();
                }else if(_lightControlSurface == 4){
                    Color emissiveColor = _lightColorRGB;
                    if(_floorMatSub != null)
                    {
                        // Emission is boosted by 1.3; e.g. a channel of 127 (about 0.498) is
                        // stored as about 0.647.
                        _floorMatSub.SetColor("_EmissionColor", emissiveColor * 1.3f);
                    }
                        _garageItems.UpdateFloorMaterials();
                }
            }
            /// <summary>
            /// Each channel handler only stores its slider value and refreshes the value readout;
            /// none of them writes a colour to a surface here.
            /// </summary>
            public void lightSettingColR()
            {
                _lightColorR = _lightColRSlider.value;
                valueCheckerColUpdate();
            }
            public void lightSettingColG()
            {
                _lightColorG = _lightColGSlider.value;
                valueCheckerColUpdate();
            }
            public void lightSettingColB()
            {
                _lightColorB = _lightColBSlider.value;
                valueCheckerColUpdate();
            }
		#endregion
}
