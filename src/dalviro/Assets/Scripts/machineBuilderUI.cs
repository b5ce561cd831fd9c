/*
 * Drives a Unity builder screen: sliders normalised to 0..1 are mapped onto light rotation, light
 * position and floor height, and lightSettingUpdatePos maps a stored light preset back onto the
 * sliders. When a mod is running, it also clones existing NGUI menu buttons to add weapon and
 * machine part categories. The light methods and camSettingsFloorHeight write a readout string to
 * the shared field _valueCheckerVar, and UpdateValueChecker* copy it into labels that
 * createValueChecker* must create first. Nested enumerator classes work as coroutine state
 * machines: each MoveNext acts on the owner's fields, yields a WaitForSeconds or null, and stores
 * the next state (-1 while a step runs).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public partial class machineBuilderUI : MonoBehaviour
{
	public void lightSettingRot()
	{
		// X maps to -90..270 degrees and Y to 0..360; for example, an X slider value of 0.5 gives
		// 0.5*360-90 = 90 degrees.
		float rotX = this._lightRotXSlider.value * 360f - 90f;
		float rotY = this._lightRotYSlider.value * 360f;
		this._mainLight.transform.localEulerAngles = new Vector3(rotX, rotY, 0f);
		// The raw X angle is passed in, and valueCheckerRotUpdate adds the 90 back, so the readout
		// shows 0..360 just as the slider covers it.
		this.valueCheckerRotUpdate(rotX, rotY);
	}

	public void lightSettingPos()
	{
		// Each axis spans -20..20 in local units; for example, a slider value of 0.25 gives
		// 0.25*40-20 = -10.
		float posX = this._lightPosXSlider.value * 40f - 20f;
		float posY = this._lightPosYSlider.value * 40f - 20f;
		float posZ = this._lightPosZSlider.value * 40f - 20f;
		this._mainLight.transform.localPosition = new Vector3(posX, posY, posZ);
		this.valueCheckerPosUpdate(posX, posY, posZ);
	}

	/// <summary>
	/// Inverts the rotation and position mappings for the preset at _currentLightPos, which must be
	/// a valid index into _lightPos, _lightRot and the first dimension of _lightRI. For example, a
	/// stored x of -10 gives (-10+20)/40 = 0.25. Range and intensity use scales of 30 and 10, the
	/// same as valueCheckerRIUpdate.
	/// </summary>
	public void lightSettingUpdatePos()
	{
		this._lightPosXSlider.value = (this._lightPos[this._currentLightPos].x + 20f) / 40f;
		this._lightPosYSlider.value = (this._lightPos[this._currentLightPos].y + 20f) / 40f;
		this._lightPosZSlider.value = (this._lightPos[this._currentLightPos].z + 20f) / 40f;
		this._lightRotXSlider.value = (this._lightRot[this._currentLightPos].x + 90f) / 360f;
		this._lightRotYSlider.value = this._lightRot[this._currentLightPos].y / 360f;
		this._lightRangeSlider.value = this._lightRI[this._currentLightPos, 0] / 30f;
		this._lightIntensitySlider.value = this._lightRI[this._currentLightPos, 1] / 10f;
	}

	public Material Build6SideSkybox(string Name)
	{
		// Unity's built-in six-sided skybox shader takes one texture per face, and all six are set
		// below.
		Material skybox = new Material(Shader.Find("Skybox/6 Sided"));
		// A 128 grey tint is the neutral mid value for this shader, so the face textures show with
		// unaltered colour.
		skybox.SetColor("_Tint", new Color32(128, 128, 128, 128));
		skybox.SetFloat("_Exposure", 1f);
		// Face textures are looked up by Name plus a side suffix in _currentBundle, which must
		// already be loaded; LoadAsset returns null for a missing name, and that face is then left
		// without a texture.
		skybox.SetTexture("_FrontTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Front"));
		skybox.SetTexture("_BackTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Back"));
		skybox.SetTexture("_LeftTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Left"));
		skybox.SetTexture("_RightTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Right"));
		skybox.SetTexture("_UpTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Up"));
		skybox.SetTexture("_DownTex", this._currentBundle.LoadAsset<Texture2D>(Name + "_Down"));
		return skybox;
	}

	public void CycleFloor()
	{
		// Increments with wrap-around: with 3 floor names, state 2 becomes 3, which resets to 0.
		// The label shows whatever CycleFloors returns for the new index.
		this._floorState++;
		if (this._floorState >= this._garageItems._floorNames.Length)
		{
			this._floorState = 0;
		}
		this._floorUILabel.text = this._garageItems.CycleFloors(this._floorState);
	}

	public void camSettingsFloorHeight()
	{
		// Floors and items get the same y so they move together. The slider value maps to -3..3,
		// and the two-argument Vector3 sets local z to 0.
		this._garageItems._floors.transform.localPosition = new Vector3(this._garageItems._floors.transform.localPosition.x, this._floorHeight.value * 6f - 3f);
		this._garageItems._items.transform.localPosition = new Vector3(this._garageItems._items.transform.localPosition.x, this._floorHeight.value * 6f - 3f);
		// The readout converts the applied y into metres as y*8-2.3: a slider value of 0.5 gives y
		// 0, shown as "-2.3m", and a value of 1 gives y 3, shown as "21.7m".
		this._valueCheckerVar = "Floor Height: " + (this._garageItems._floors.transform.localPosition.y * 8f - 2.3f).ToString("F1") + "m";
	}

	public void BuildWepButtons()
	{
		// Runs only while a mod is active, and only once, because _wepButtonsMade is set at the
		// end.
		if (!ModEngine._runningMod || this._wepButtonsMade)
		{
			return;
		}
		string menuPath = "UI Root/vanish/leftSide/Container/partsMenu/sideMenuWep/sideMenu/";
		sumbnailLoader loader = GameObject.Find("UI Root/vanish/leftSide/Container/partsMenu").GetComponent<sumbnailLoader>();

		// Each new button is a clone of btn04 under the same menu, placed one slot lower: ENDPOINT
		// at -59, BLADE at -118 and TRAP at -177 relative to btn04.
		this._wepBtnAmpEnd = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + "btn04"), GameObject.Find(menuPath).transform);
		this._wepBtnAmpEnd.transform.localPosition = new Vector3(this._wepBtnAmpEnd.transform.localPosition.x, this._wepBtnAmpEnd.transform.localPosition.y - 59f);
		this._wepBtnAmpEnd.name = "btn14";
		this._wepBtnAmpEnd.transform.GetChild(0).GetComponent<UILabel>().text = "ENDPOINT";
		// EventDelegate.Set replaces the click handlers copied with the clone, so the button calls
		// only the loader method and not btn04's original handler.
		EventDelegate.Set(this._wepBtnAmpEnd.GetComponent<UIButton>().onClick, new EventDelegate.Callback(loader.loadWepEndpoint));

		this._wepBtnAmpB = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + "btn04"), GameObject.Find(menuPath).transform);
		this._wepBtnAmpB.transform.localPosition = new Vector3(this._wepBtnAmpB.transform.localPosition.x, this._wepBtnAmpB.transform.localPosition.y - 118f);
		this._wepBtnAmpB.name = "btn11";
		this._wepBtnAmpB.transform.GetChild(0).GetComponent<UILabel>().text = "BLADE";
		EventDelegate.Set(this._wepBtnAmpB.GetComponent<UIButton>().onClick, new EventDelegate.Callback(loader.loadWepBlade));

		this._wepBtnAmpT = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + "btn04"), GameObject.Find(menuPath).transform);
		this._wepBtnAmpT.transform.localPosition = new Vector3(this._wepBtnAmpT.transform.localPosition.x, this._wepBtnAmpT.transform.localPosition.y - 177f);
		this._wepBtnAmpT.name = "btn12";
		this._wepBtnAmpT.transform.GetChild(0).GetComponent<UILabel>().text = "TRAP";
		EventDelegate.Set(this._wepBtnAmpT.GetComponent<UIButton>().onClick, new EventDelegate.Callback(loader.loadWepTrap));

		// btn05 and btn06 are pushed down below TRAP, keeping the 59-unit spacing and x 0.
		GameObject.Find(menuPath + "btn05").transform.localPosition = new Vector3(0f, this._wepBtnAmpT.transform.localPosition.y - 59f);
		GameObject.Find(menuPath + "btn06").transform.localPosition = new Vector3(0f, GameObject.Find(menuPath + "btn05").transform.localPosition.y - 59f);

		// HAND is cloned from btn06 after btn06 has moved, so the clone starts at btn06's new
		// position and lands one slot below it; reordering these steps would stack the buttons.
		this._wepBtnHands = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + "btn06"), GameObject.Find(menuPath).transform);
		this._wepBtnHands.transform.localPosition = new Vector3(this._wepBtnHands.transform.localPosition.x, this._wepBtnHands.transform.localPosition.y - 59f);
		this._wepBtnHands.name = "btn13";
		this._wepBtnHands.transform.GetChild(0).GetComponent<UILabel>().text = "HAND";
		EventDelegate.Set(this._wepBtnHands.GetComponent<UIButton>().onClick, new EventDelegate.Callback(loader.loadWepHand));

		// btn09 and btn10 follow under HAND with a wider 92-unit gap.
		GameObject.Find(menuPath + "btn09").transform.localPosition = new Vector3(this._wepBtnHands.transform.localPosition.x, this._wepBtnHands.transform.localPosition.y - 92f);
		GameObject.Find(menuPath + "btn10").transform.localPosition = new Vector3(this._wepBtnHands.transform.localPosition.x, GameObject.Find(menuPath + "btn09").transform.localPosition.y - 92f);
		this._wepButtonsMade = true;
	}

	public void BuildMachineButtons()
	{
		// Same once-only, mod-only guard as BuildWepButtons, using _machineButtonsMade.
		if (!ModEngine._runningMod || this._machineButtonsMade)
		{
			return;
		}
		string menuPath = "UI Root/vanish/leftSide/Container/partsMenu/sideMenu/sideMenu/";
		sumbnailLoader loader = GameObject.Find("UI Root/vanish/leftSide/Container/partsMenu").GetComponent<sumbnailLoader>();

		// ENERGY is cloned from btn03 and placed 58 units below it; btn04 to btn07 are then each
		// moved down one 58-unit slot to make room.
		this._machineBtnGenerators = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + "btn03"), GameObject.Find(menuPath).transform);
		this._machineBtnGenerators.transform.localPosition = new Vector3(this._machineBtnGenerators.transform.localPosition.x, this._machineBtnGenerators.transform.localPosition.y - 58f);
		this._machineBtnGenerators.name = "btnGen";
		this._machineBtnGenerators.transform.GetChild(0).GetComponent<UILabel>().text = "ENERGY";
		EventDelegate.Set(this._machineBtnGenerators.GetComponent<UIButton>().onClick, new EventDelegate.Callback(loader.loadMachineEnergy));

		GameObject.Find(menuPath + "btn04").transform.localPosition = new Vector3(0f, this._machineBtnGenerators.transform.localPosition.y - 58f);
		GameObject.Find(menuPath + "btn05").transform.localPosition = new Vector3(0f, GameObject.Find(menuPath + "btn04").transform.localPosition.y - 58f);
		GameObject.Find(menuPath + "btn06").transform.localPosition = new Vector3(0f, GameObject.Find(menuPath + "btn05").transform.localPosition.y - 58f);
		GameObject.Find(menuPath + "btn07").transform.localPosition = new Vector3(0f, GameObject.Find(menuPath + "btn06").transform.localPosition.y - 58f);

		// btn07 is looked up again after its move and relabelled, and its new position anchors
		// btn09 and btn10 at a 94-unit spacing.
		GameObject assistButton = GameObject.Find(menuPath + "btn07");
		assistButton.transform.GetChild(0).GetComponent<UILabel>().text = "ASSIST";

		GameObject.Find(menuPath + "btn09").transform.localPosition = new Vector3(assistButton.transform.localPosition.x, assistButton.transform.localPosition.y - 94f);
		GameObject.Find(menuPath + "btn10").transform.localPosition = new Vector3(assistButton.transform.localPosition.x, GameObject.Find(menuPath + "btn09").transform.localPosition.y - 94f);

		// The four subcategory buttons are attached as children of existing buttons btn01, btn02,
		// btn06 and btn07 through BuildSubcategory.
		this._machineBtnSPHeads = this.BuildSubcategory("SECRET", "btn01", new Action(loader.loadMachineHeadSpecial));
		this._machineBtnArmorStr = this.BuildSubcategory("FRAME", "btn02", new Action(loader.loadMachineArmorStructural));
		this._machineBtnJointSP = this.BuildSubcategory("SPECIAL", "btn06", new Action(loader.loadMachineJointSpecial));
		this._machineBtnPassiveAST = this.BuildSubcategory("PASSIVE", "btn07", new Action(loader.loadMachinePassiveAssist));
		this._machineButtonsMade = true;
	}

	/// <summary>
	/// Clones the named button and parents the copy under the original, so it moves with that
	/// button. The clone must have a UILabel on child 0 and a UISprite on child 1. Depths 25, 26
	/// and 27 draw the background, label and marker in that order.
	/// </summary>
	private GameObject BuildSubcategory(string name, string parentname, Action method)
	{
		string menuPath = "UI Root/vanish/leftSide/Container/partsMenu/sideMenu/sideMenu/";
		GameObject button = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find(menuPath + parentname), GameObject.Find(menuPath + parentname).transform);
		button.transform.localPosition = new Vector3(0f, 0f);
		button.name = name;

		UISprite background = button.GetComponent<UISprite>();
		// The background sprite sits on the clone's own transform, so this overrides the zeroed
		// position above; the button ends up 62 units left of its parent, with the label and
		// marker at +40 inside it.
		background.transform.localPosition = new Vector3(-62f, 0f, 0f);
		background.depth = 25;
		background.width = 85;
		background.height = 35;
		background.gradientTop = new Color32(60, 60, 60, 255);
		background.gradientBottom = new Color32(73, 73, 73, 255);

		UILabel label = button.transform.GetChild(0).GetComponent<UILabel>();
		label.transform.localPosition = new Vector3(40f, 0f, 0f);
		label.text = name;
		label.depth = 26;
		label.fontSize = 10;
		label.width = 80;
		label.pivot = UIWidget.Pivot.Center;

		UISprite marker = button.transform.GetChild(1).GetComponent<UISprite>();
		button.transform.GetChild(1).transform.localPosition = new Vector3(40f, 0f, 0f);
		marker.depth = 27;
		marker.height = 35;
		marker.width = 5;
		marker.applyGradient = true;
		marker.gradientTop = Color.white;
		marker.gradientBottom = new Color32(178, 178, 178, 255);

		// The Action is wrapped in an NGUI callback, replacing the parent's click handlers that
		// were copied with the clone.
		EventDelegate.Set(button.GetComponent<UIButton>().onClick, new EventDelegate.Callback(method.Invoke));
		return button;
	}

	private void UpdateValueCheckerCam()
	{
		// Both labels read the same shared string, so each shows whichever readout was written
		// last.
		this._valueCheckerLabelCam.text = this._valueCheckerVar;
	}

	private void UpdateValueCheckerLight()
	{
		this._valueCheckerLabelLight.text = this._valueCheckerVar;
	}

	/// <summary>
	/// Clones the light panel's reset button as a readout box 300 units to its right and 300 wide.
	/// The UIButton is destroyed so the copy no longer reacts to clicks; Unity's Destroy takes
	/// effect at the end of the frame. The shared text and label start empty.
	/// </summary>
	private void createValueCheckerLight()
	{
		float offsetX = 300f;
		int width = 300;
		this._valueCheckerLight = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("UI Root/currentLightSetting/Container/btn_reset"), GameObject.Find("UI Root/currentLightSetting/Container").transform);
		this._valueCheckerLight.transform.localPosition = new Vector3(this._valueCheckerLight.transform.localPosition.x + offsetX, this._valueCheckerLight.transform.localPosition.y);
		this._valueCheckerLight.GetComponent<UISprite>().width = width;
		UnityEngine.Object.Destroy(this._valueCheckerLight.GetComponent<UIButton>());
		this._valueCheckerLight.name = "valueCheckerLight";
		this._valueCheckerLabelLight = this._valueCheckerLight.transform.GetChild(0).GetComponent<UILabel>();
		this._valueCheckerLabelLight.width = width;
		this._valueCheckerVar = string.Empty;
		this._valueCheckerLabelLight.text = string.Empty;
	}

	/// <summary>
	/// Same construction as createValueCheckerLight, for the camera settings panel.
	/// </summary>
	private void createValueCheckerCam()
	{
		float offsetX = 300f;
		int width = 300;
		this._valueCheckerCam = UnityEngine.Object.Instantiate<GameObject>(GameObject.Find("UI Root/currentCamSetting/Container/btn_reset"), GameObject.Find("UI Root/currentCamSetting/Container").transform);
		this._valueCheckerCam.transform.localPosition = new Vector3(this._valueCheckerCam.transform.localPosition.x + offsetX, this._valueCheckerCam.transform.localPosition.y);
		this._valueCheckerCam.GetComponent<UISprite>().width = width;
		UnityEngine.Object.Destroy(this._valueCheckerCam.GetComponent<UIButton>());
		this._valueCheckerCam.name = "valueCheckerCam";
		this._valueCheckerLabelCam = this._valueCheckerCam.transform.GetChild(0).GetComponent<UILabel>();
		this._valueCheckerLabelCam.width = width;
		this._valueCheckerVar = string.Empty;
		this._valueCheckerLabelCam.text = string.Empty;
	}

	private void valueCheckerColUpdate()
	{
		// Channel fields are scaled to bytes by truncation; for example, R 1, G 0.5 and B 0 give
		// 255, 127, 0, which is "FF7F00".
		Color32 swatch = new Color32((byte)(this._lightColorR * 255f), (byte)(this._lightColorG * 255f), (byte)(this._lightColorB * 255f), 255);
		// The square is wrapped in NGUI colour markup, [RRGGBB] to [-], so it is drawn in the
		// current light colour after the numeric values.
		this._valueCheckerVar = "Color:  R: " + this._lightColRSlider.value.ToString("F1") + "  G: " + this._lightColGSlider.value.ToString("F1") + "  B: " + this._lightColBSlider.value.ToString("F1") + "[" + ColorUtility.ToHtmlStringRGB(swatch) + "]   ■[-]";
	}

	private void valueCheckerPosUpdate(float x, float y, float z)
	{
		// Each axis is shown with one decimal, for example "X[-10.0]".
		this._valueCheckerVar = "Position:  X[" + x.ToString("F1") + "]  Y[" + y.ToString("F1") + "]  Z[" + z.ToString("F1") + "]";
	}

	private void valueCheckerRotUpdate(float x, float y)
	{
		// Undoes the -90 offset applied in lightSettingRot.
		x += 90f;
		this._valueCheckerVar = "Rotation:  X[" + x.ToString("F1") + "]  Y[" + y.ToString("F1") + "]";
	}

	private void valueCheckerRIUpdate()
	{
		// Scales match lightSettingUpdatePos: range 0..30 and intensity 0..10.
		this._valueCheckerVar = "Range: " + (this._lightRangeSlider.value * 30f).ToString("F1") + "   Intensity: " + (this._lightIntensitySlider.value * 10f).ToString("F1");
	}

	private void Awake()
	{
		// The main floor material is white, fully metallic and fully glossy.
		this._floorMatMain = new Material(Shader.Find("Standard"));
		this._floorMatMain.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		this._floorMatMain.SetFloat("_Glossiness", 1f);
		this._floorMatMain.SetFloat("_Metallic", 1f);
		this._floorMatMain.SetFloat("_SpecularHighlights", 1f);
		this._floorMatMain.SetFloat("_GlossyReflections", 1f);

		// The sub floor material is black, mostly metallic and rough, with the emission keyword
		// enabled so emission properties apply.
		this._floorMatSub = new Material(Shader.Find("Standard"));
		this._floorMatSub.SetColor("_Color", new Color(0f, 0f, 0f, 1f));
		this._floorMatSub.SetFloat("_Metallic", 0.7f);
		this._floorMatSub.SetFloat("_Glossiness", 0.1f);
		this._floorMatSub.SetFloat("_SpecularHighlights", 0f);
		this._floorMatSub.SetFloat("_GlossyReflections", 0f);
		this._floorMatSub.EnableKeyword("_EMISSION");
	}

	private void ambientObjects(bool enable)
	{
		// Fog, the ambient light object and the reflection probe are always switched together.
		RenderSettings.fog = enable;
		this._ambientLights.active = enable;
		this._reflectionProbe.SetActive(enable);
	}

	/// <summary>
	/// Clamps to 0..100; for example, 150 becomes 100, -5 becomes 0, and 40 stays 40.
	/// </summary>
	private int VirusLimiter(int chance)
	{
		if (chance > 100)
		{
			chance = 100;
		}
		else if (chance < 0)
		{
			chance = 0;
		}
		return chance;
	}

	private IEnumerator loadingObjRefresh()
	{
		// Starts at state 0 with owner set, so the first MoveNext begins the 3-second wait.
		return new LoadingIndicatorRoutine(0) { owner = this };
	}

	private sealed class LoadingIndicatorRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public LoadingIndicatorRoutine(int initialState)
		{
			this.state = initialState;
		}
	
		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	
		/// <summary>
		/// State 0 yields a 3-second wait and moves to state 1. States 1 and 2 then repeat every
		/// frame: the loading object shows while _fleezeControl is above 0 and no capture is
		/// running, and hides otherwise. MoveNext keeps returning true from here on, so this
		/// polling continues until the coroutine is stopped from outside.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = this.state;
			machineBuilderUI machineBuilderUI = this.owner;
			if (num != 0)
			{
				if (num != 1 && num != 2)
				{
					return false;
				}
				this.state = -1;
				if (commonVariables._fleezeControl > 0 && !machineBuilderUI._machineDesign._captureRunning)
				{
					machineBuilderUI._loadingObj.SetActive(true);
				}
				else
				{
					machineBuilderUI._loadingObj.SetActive(false);
				}
				// A null Current makes Unity resume the coroutine on the next frame.
				this.current = null;
				this.state = 2;
			}
			else
			{
				this.state = -1;
				this.current = new WaitForSeconds(3f);
				this.state = 1;
			}
			return true;
		}
	
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		/// <summary>
		/// These state machines cannot be rewound; a new instance is needed to run again.
		/// </summary>
		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	
		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		/// <summary>
		/// State holds the next step to run; it is -1 while a step executes.
		/// </summary>
		private int state;
	
		private object current;
	
		public machineBuilderUI owner;
	}
	
	private sealed class PoseRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public PoseRoutine(int initialState)
		{
			this.state = initialState;
		}
	
		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	
		/// <summary>
		/// State 0 sets _runningPose, turns off sniping and sets layer 6 weight to 0, then branches
		/// on layerNum. Layer 7 resets pose to 0, waits 0.7 s, applies poseNum on layer 8, waits
		/// 0.6 s, then sets animator speed to 0 to hold the pose. Layers 1, 2, 6 and 10 each start
		/// an animation and wait before clearing _runningPose in states 3 to 6. Layer 0 resets at
		/// once.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = this.state;
			machineBuilderUI machineBuilderUI = this.owner;
			bool result;
			switch (num)
			{
			default:
				return false;
			case 0:
				this.state = -1;
				machineBuilderUI._runningPose = true;
				machineBuilderUI._myAnim.SetBool("isSnipe", false);
				machineBuilderUI._myAnim.SetLayerWeight(6, 0f);
				if (this.layerNum == 7)
				{
					machineBuilderUI._myAnim.speed = 1f;
					machineBuilderUI._myAnim.SetInteger("pose", 0);
					this.current = new WaitForSeconds(0.7f);
					this.state = 1;
					return true;
				}
				break;
			case 1:
				this.state = -1;
				machineBuilderUI._myAnim.SetInteger("pose", this.poseNum);
				machineBuilderUI._myAnim.SetLayerWeight(8, 1f);
				this.current = new WaitForSeconds(0.6f);
				this.state = 2;
				return true;
			case 2:
				this.state = -1;
				// Speed 0 freezes the animator on the current frame, so the reached pose stays
				// visible.
				machineBuilderUI._myAnim.speed = 0f;
				machineBuilderUI._runningPose = false;
				return false;
			case 3:
				this.state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 4:
				this.state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 5:
				this.state = -1;
				machineBuilderUI._runningPose = false;
				return false;
			case 6:
				this.state = -1;
				machineBuilderUI._myAnim.speed = 0f;
				machineBuilderUI._runningPose = false;
				return false;
			}
			if (this.layerNum == 1)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 1f);
				this.current = new WaitForSeconds(0.5f);
				this.state = 3;
				result = true;
			}
			else if (this.layerNum == 2)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetBool("ready", true);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				this.current = new WaitForSeconds(0.5f);
				this.state = 4;
				result = true;
			}
			else if (this.layerNum == 6)
			{
				// Pose 0 sets snipeLR to 0 and any other pose sets it to 1, giving two sniping
				// variants.
				if (this.poseNum == 0)
				{
					machineBuilderUI._myAnim.SetFloat("snipeLR", 0f);
				}
				else
				{
					machineBuilderUI._myAnim.SetFloat("snipeLR", 1f);
				}
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(6, 1f);
				machineBuilderUI._myAnim.SetBool("isSnipe", true);
				this.current = new WaitForSeconds(3f);
				this.state = 5;
				result = true;
			}
			else if (this.layerNum == 10)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetBool("ready", false);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				// Like layer 2 but with ready false, and the animator is frozen in state 6 after
				// the 0.7-second wait.
				this.current = new WaitForSeconds(0.7f);
				this.state = 6;
				result = true;
			}
			else if (this.layerNum == 0)
			{
				machineBuilderUI._myAnim.speed = 1f;
				machineBuilderUI._myAnim.SetBool("ready", false);
				machineBuilderUI._myAnim.SetLayerWeight(8, 0f);
				machineBuilderUI._myAnim.SetLayerWeight(1, 0f);
				machineBuilderUI._runningPose = false;
				result = false;
			}
			else
			{
				result = false;
			}
			return result;
		}
	
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	
		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		private int state;
	
		private object current;
	
		public machineBuilderUI owner;
	
		public int layerNum;
	
		public int poseNum;
	}
	
	private sealed class UnderHelpRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public UnderHelpRoutine(int initialState)
		{
			this.state = initialState;
		}
	
		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	
		/// <summary>
		/// If _vanishUI is active, the saved help number is restored and the label shown at once.
		/// Otherwise the current number is saved, replaced by 2 when _currentPlace is above 2 (for
		/// example 3) or by 1, and after 3 seconds the label is hidden only if _vanishUI is still
		/// inactive.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = this.state;
			machineBuilderUI machineBuilderUI = this.owner;
			if (num != 0)
			{
				if (num != 1)
				{
					return false;
				}
				this.state = -1;
				if (!machineBuilderUI._vanishUI.activeInHierarchy)
				{
					machineBuilderUI._underHelpLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				this.state = -1;
				if (machineBuilderUI._vanishUI.activeInHierarchy)
				{
					machineBuilderUI._underHelpNum = machineBuilderUI._underHelpNumBack;
					machineBuilderUI._underHelpLabel.gameObject.SetActive(true);
				}
				else
				{
					machineBuilderUI._underHelpNumBack = machineBuilderUI._underHelpNum;
					if (commonVariables._currentPlace > 2)
					{
						machineBuilderUI._underHelpNum = 2;
					}
					else
					{
						machineBuilderUI._underHelpNum = 1;
					}
					this.current = new WaitForSeconds(3f);
					this.state = 1;
					return true;
				}
			}
			return false;
		}
	
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	
		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		private int state;
	
		private object current;
	
		public machineBuilderUI owner;
	}
	
	private sealed class ConditionChangeRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public ConditionChangeRoutine(int initialState)
		{
			this.state = initialState;
		}
	
		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	
		/// <summary>
		/// Plays sound 3, applies the toggle for _currentCondition, waits 1 second, then clears
		/// _conditionChangeLock. Marker slots are 0 boost, 1 reload, 2 fire, 3 kamae, 4 Or and 5
		/// brake, and JKR has its own marker. The dependencies are: Jkr needs Or, Or needs Bst, and
		/// Fire needs Kamae. Switching a flag on also turns on what it depends on, and switching a
		/// flag off also turns off what depends on it.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			int num = this.state;
			machineBuilderUI machineBuilderUI = this.owner;
			if (num != 0)
			{
				if (num != 1)
				{
					return false;
				}
				this.state = -1;
				machineBuilderUI._conditionChangeLock = false;
			}
			else
			{
				this.state = -1;
				SoundManager.Instance.PlaySE(3);
				// Condition 0 clears every flag and hides every marker.
				if (machineBuilderUI._currentCondition == 0)
				{
					machineBuilderUI._currentConditionObj.SetActive(false);
					machineBuilderUI._status._animBst = false;
					machineBuilderUI._status._animBrake = false;
					machineBuilderUI._status._animFireL = false;
					machineBuilderUI._status._animFireR = false;
					machineBuilderUI._status._animKamaeL = false;
					machineBuilderUI._status._animKamaeR = false;
					machineBuilderUI._status._animReloadL = false;
					machineBuilderUI._status._animReloadR = false;
					machineBuilderUI._status._animOr = false;
					machineBuilderUI._status._animJkr = false;
					for (int i = 0; i < machineBuilderUI._currentAnimEnabledMarker.Length; i++)
					{
						machineBuilderUI._currentAnimEnabledMarker[i].SetActive(false);
					}
					machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
				}
				else if (machineBuilderUI._currentCondition == 1)
				{
					// Turning boost off also drops Or and Jkr, since both depend on it.
					machineBuilderUI._status._animBst = !machineBuilderUI._status._animBst;
					machineBuilderUI._currentAnimEnabledMarker[0].SetActive(machineBuilderUI._status._animBst);
					if (!machineBuilderUI._status._animBst)
					{
						machineBuilderUI._status._animOr = false;
						machineBuilderUI._currentAnimEnabledMarker[4].SetActive(false);
						machineBuilderUI._status._animJkr = false;
						machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 2)
				{
					// Left and right flags are flipped together, and the marker follows the left
					// one.
					machineBuilderUI._status._animReloadL = !machineBuilderUI._status._animReloadL;
					machineBuilderUI._status._animReloadR = !machineBuilderUI._status._animReloadR;
					machineBuilderUI._currentAnimEnabledMarker[1].SetActive(machineBuilderUI._status._animReloadL);
				}
				else if (machineBuilderUI._currentCondition == 3)
				{
					machineBuilderUI._status._animFireL = !machineBuilderUI._status._animFireL;
					machineBuilderUI._status._animFireR = !machineBuilderUI._status._animFireR;
					machineBuilderUI._currentAnimEnabledMarker[2].SetActive(machineBuilderUI._status._animFireL);
					// Enabling fire forces kamae on; for example, from all off, condition 3 leaves
					// Fire and Kamae both true with markers 2 and 3 shown.
					if (machineBuilderUI._status._animFireL)
					{
						machineBuilderUI._status._animKamaeL = true;
						machineBuilderUI._status._animKamaeR = true;
						machineBuilderUI._currentAnimEnabledMarker[3].SetActive(true);
					}
				}
				else if (machineBuilderUI._currentCondition == 4)
				{
					machineBuilderUI._status._animKamaeL = !machineBuilderUI._status._animKamaeL;
					machineBuilderUI._status._animKamaeR = !machineBuilderUI._status._animKamaeR;
					machineBuilderUI._currentAnimEnabledMarker[3].SetActive(machineBuilderUI._status._animKamaeL);
					if (!machineBuilderUI._status._animKamaeL)
					{
						machineBuilderUI._status._animFireL = false;
						machineBuilderUI._status._animFireR = false;
						machineBuilderUI._currentAnimEnabledMarker[2].SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 5)
				{
					machineBuilderUI._status._animOr = !machineBuilderUI._status._animOr;
					machineBuilderUI._currentAnimEnabledMarker[4].SetActive(machineBuilderUI._status._animOr);
					if (machineBuilderUI._status._animOr)
					{
						machineBuilderUI._status._animBst = true;
						machineBuilderUI._currentAnimEnabledMarker[0].SetActive(true);
					}
					else
					{
						machineBuilderUI._status._animJkr = false;
						machineBuilderUI._JKRAnimEnabledMarker.SetActive(false);
					}
				}
				else if (machineBuilderUI._currentCondition == 6)
				{
					machineBuilderUI._status._animBrake = !machineBuilderUI._status._animBrake;
					machineBuilderUI._currentAnimEnabledMarker[5].SetActive(machineBuilderUI._status._animBrake);
				}
				else if (machineBuilderUI._currentCondition == 7)
				{
					// For example, from all off, enabling Jkr also sets Bst and Or, showing
					// markers 0 and 4 and the JKR marker.
					machineBuilderUI._status._animJkr = !machineBuilderUI._status._animJkr;
					machineBuilderUI._JKRAnimEnabledMarker.SetActive(machineBuilderUI._status._animJkr);
					if (machineBuilderUI._status._animJkr)
					{
						machineBuilderUI._status._animBst = true;
						machineBuilderUI._currentAnimEnabledMarker[0].SetActive(true);
						machineBuilderUI._status._animOr = true;
						machineBuilderUI._currentAnimEnabledMarker[4].SetActive(true);
					}
				}
				// Any condition value, including one outside 0..7, still plays the sound and waits
				// before the lock is cleared.
				this.current = new WaitForSeconds(1f);
				this.state = 1;
				return true;
			}
			return false;
		}
	
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw new NotSupportedException();
		}
	
		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return this.current;
			}
		}
	
		private int state;
	
		private object current;
	
		public machineBuilderUI owner;
	}
	
	private sealed partial class SequenceRoutine : IEnumerator<object>, IEnumerator, IDisposable
	{
		/// <summary>
		/// The constructor stores only the starting state.
		/// </summary>
		[DebuggerHidden]
		public SequenceRoutine(int initialState)
		{
			this.state = initialState;
		}
	
		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}
	
		private int state;
	
		private object current;
	
		public machineBuilderUI owner;
	
		/// <summary>
		/// These private fields live in the enumerator object, so their values persist between
		/// MoveNext steps.
		/// </summary>
		private float[] valuesA;

		private float[] valuesB;
	
		private int index;
	}
}
