/*
 * Builds a photo-mode camera rig, a screenshot capturer, a flash camera and several effect
 * components by hand, then checks how they react through frame steps and simulated keys.
 * PhotoScene puts specterCam on a root object, with an inner child that carries the camera and its
 * image effects. It links each settings slider to a specterCam handler, so setting a slider's
 * value runs that handler at once. Static switches in commonVariables, config and camFlash choose
 * each case, so they are set before the rig is built and stepped. Keys runs before any rig that
 * reads input, so the key bindings exist first.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CinematicEffects;
using Xunit;

public class PhotoModeTests : GameTest
{
	[Fact]
	public void PhotoModeSettingsDriveTheCameraAndF11SavesAScreenshot()
	{
		// Language 1 gives the English labels asserted below, such as "None", "Low", "OFF" and
		// "ON".
		config._language = 1;
		commonVariables._cv_raceStatus = 2;
		commonVariables._myPlayer = new GameObject("player");
		commonVariables._myPlayer.transform.position = new Vector3(10f, 2f, 30f);
		commonVariables._racingUI_gameobject = new GameObject("racingUI");
		commonVariables._racingUI_gameobject.SetActive(false);
		commonVariables._isPhotoMode = true;
		// Photo mode runs with the game paused, yet the camera still moves below, so its moves do
		// not depend on timeScale.
		Time.timeScale = 0f;
		Keys();
		screenshotCaptureSc capture = Capture();
		specterCam cam = PhotoScene();
		EngineLoop.Step();

		// The camera starts 5 units behind the player on z, so a player at (10, 2, 30) gives (10,
		// 2, 25).
		Assert.True(cam.transform.position == new Vector3(10f, 2f, 25f), cam.transform.position.ToString());
		// A fresh session starts with FOV 30, depth of field off, brightness 1, SSRR off and bloom
		// 1.
		Assert.Equal(30f, cam._camera.fieldOfView, 3);
		Assert.Equal("None", cam._camSettingDofModeLabel.text);
		Assert.False(cam._dof.enabled);
		Assert.Equal(1f, cam._toneMapping.colorGrading.basics.value, 3);
		Assert.Equal("OFF", cam._ssrrLabel.text);
		Assert.False(cam._ssrr.enabled);
		Assert.Equal(1f, cam._bloom.OverallIntensity, 3);

		// Holding L for ten frames moves the camera 2 units along x, 0.2 per frame, and a Mouse X
		// of 10 turns it 5 degrees.
		Input.SetKey(KeyCode.L, true);
		EngineLoop.Run(10);
		Input.SetKey(KeyCode.L, false);
		Input.SetAxis("Mouse X", 10f);
		EngineLoop.Step();
		Input.SetAxis("Mouse X", 0f);

		Assert.True(cam.transform.position == new Vector3(12f, 2f, 25f), cam.transform.position.ToString());
		Assert.Equal(5f, cam.transform.eulerAngles.y, 2);

		// Escape opens the settings panel. While the panel is open, the mouse no longer turns the
		// camera, so the yaw stays at 5.
		Input.PressKey(KeyCode.Escape);
		EngineLoop.Step();
		Input.SetAxis("Mouse X", 10f);
		EngineLoop.Step();
		// Setting a slider's value runs its linked handler, so each change shows at once without a
		// frame step.
		cam._fovValue.value = 1f;
		cam._contrast.value = 1f;
		cam._bloomSlider.value = 1f;
		// One call of each button handler moves depth of field from None to Low and SSRR from OFF
		// to ON.
		cam.camSettingDofMode();
		cam.camSettingsSSRR();

		Assert.True(cam._camSettingsRoot.activeSelf);
		Assert.Equal(5f, cam.transform.eulerAngles.y, 2);
		// FOV runs from 10 at slider 0 (next test) to 72.5 at slider 1. Contrast at 1 gives 2.4
		// and bloom at 1 gives 4; the Low depth of field level sets a far blur of 8.
		Assert.Equal(72.5f, cam._camera.fieldOfView, 3);
		Assert.Equal(2.4f, cam._toneMapping.colorGrading.basics.contrast, 3);
		Assert.Equal(4f, cam._bloom.OverallIntensity, 3);
		Assert.Equal("Low", cam._camSettingDofModeLabel.text);
		Assert.True(cam._dof.enabled);
		Assert.Equal(8f, cam._dof.focus.farBlurRadius);
		Assert.Equal("ON", cam._ssrrLabel.text);
		Assert.True(cam._ssrr.enabled);

		Input.PressKey(KeyCode.F11);
		// The save finishes within 100 frames, and the label then holds "[SS saved]" followed by
		// the file's path.
		Assert.True(EngineLoop.RunUntil(() => capture._savedText.text.StartsWith("[SS saved]"), 100));

		string file = capture._savedText.text.Substring("[SS saved]".Length);
		Assert.Equal(Path.Combine(Application.persistentDataPath, "screenshot"), Path.GetDirectoryName(file));
		// Without Shift the PNG has the screen's own width and height.
		Assert.Equal(new[] { Screen.width, Screen.height }, PngSize(file));
		Assert.True(capture._savedPanel.activeSelf);
		// The saved panel hides again within 160 frames.
		EngineLoop.Run(160);
		Assert.False(capture._savedPanel.activeSelf);

		// Leaving photo mode shows the racing UI again and clears the photo-mode flag.
		cam.endPhotmode();

		Assert.True(commonVariables._racingUI_gameobject.activeSelf);
		Assert.False(commonVariables._isPhotoMode);
	}

	[Fact]
	public void PhotoModeSettingRulesCoverEveryLevel()
	{
		// Language 4 shows the Korean labels for the none, medium and high levels.
		config._language = 4;
		commonVariables._cv_raceStatus = 2;
		// With no player the camera starts 5 units behind the origin.
		commonVariables._myPlayer = null;
		Keys();
		specterCam cam = PhotoScene();
		EngineLoop.Step();

		Assert.True(cam.transform.position == new Vector3(0f, 0f, -5f), cam.transform.position.ToString());
		Assert.Equal("없음", cam._camSettingDofModeLabel.text);
		// The depth of field mode cycles None, Low, Medium, High and back to None. Each level sets
		// its own blur radius (20 near at Medium, 30 far at High), and None disables the effect.
		cam.camSettingDofMode();
		cam.camSettingDofMode();
		Assert.Equal("중간", cam._camSettingDofModeLabel.text);
		Assert.Equal(20f, cam._dof.focus.nearBlurRadius);
		cam.camSettingDofMode();
		Assert.Equal("높음", cam._camSettingDofModeLabel.text);
		Assert.Equal(30f, cam._dof.focus.farBlurRadius);
		cam.camSettingDofMode();
		Assert.Equal("없음", cam._camSettingDofModeLabel.text);
		Assert.False(cam._dof.enabled);

		// FOV slider 0 gives the lowest FOV of 10, and range slider 1 puts the focus plane at
		// 10.8.
		cam._fovValue.value = 0f;
		cam._dofRange.value = 1f;
		Assert.Equal(10f, cam._camera.fieldOfView, 3);
		Assert.Equal(10.8f, cam._dof.focus.focusPlane, 3);

		cam.camSettingEnableMotionBlur();
		Assert.True(cam._motionBlur.enabled);
		// Turning motion blur on sets timeScale to 0.01, and two frames later back to 0.
		Assert.Equal(0.01f, Time.timeScale);
		EngineLoop.Run(2);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void PhotoModeCameraStartsAboveTheWinnerOrFollowsItsTarget()
	{
		// Race status 4 with an r1pos object present places the camera from r1pos instead of from
		// the player.
		commonVariables._cv_raceStatus = 4;
		commonVariables._currentCourseNumber = 4;
		new GameObject("r1pos").transform.position = new Vector3(1f, 10f, 2f);
		Keys();
		specterCam cam = PhotoScene();
		EngineLoop.Step();

		// On course 4 the camera sits 3 below and 5 behind r1pos and is rolled 180 degrees.
		Assert.True(cam.transform.position == new Vector3(1f, 7f, -3f), cam.transform.position.ToString());
		Assert.Equal(180f, cam.transform.eulerAngles.z, 2);

		commonVariables._currentCourseNumber = 1;
		cam.resetCamSettings();

		// On course 1 it sits 3 above instead: r1pos at (1, 10, 2) gives (1, 13, -3).
		Assert.True(cam.transform.position == new Vector3(1f, 13f, -3f), cam.transform.position.ToString());

		commonVariables._cv_raceStatus = 2;
		GameObject machine = new GameObject("machine");
		machine.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject target = Child(machine, "target");
		target.transform.localPosition = new Vector3(0f, 0f, 3f);
		// Move type 1 follows _relativeTarget: each frame the root takes the target's position and
		// yaw. Here L moves the inner object in local space instead, 0.2 per frame, so five frames
		// give (1, 0, 0).
		cam._cameraMoveType = 1;
		cam._relativeTarget = target;
		cam.resetCamSettings();
		// The machine moves after the reset, so matching the target checks that the camera follows
		// each frame rather than copying the position once.
		machine.transform.position = new Vector3(50f, 0f, 0f);
		Input.SetKey(KeyCode.L, true);
		EngineLoop.Run(5);

		Assert.True(cam.transform.position == target.transform.position, cam.transform.position.ToString());
		Assert.Equal(90f, cam.transform.eulerAngles.y, 2);
		Assert.True(cam._innerObject.transform.localPosition == new Vector3(1f, 0f, 0f), cam._innerObject.transform.localPosition.ToString());
	}

	[Fact]
	public void ScreenshotWithShiftIsDoubleSizeAndTheCapturerOutlivesTheScene()
	{
		Keys();
		screenshotCaptureSc capture = Capture();
		EngineLoop.Step();
		// Loading another scene does not remove the capturer, which still handles the F11 press
		// after the load.
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
		EngineLoop.Step();

		// Holding LeftShift while pressing F11 doubles both dimensions of the saved image.
		Input.SetKey(KeyCode.LeftShift, true);
		Input.PressKey(KeyCode.F11);
		Assert.True(EngineLoop.RunUntil(() => capture._savedText.text.StartsWith("[SS saved]"), 100));

		Assert.Equal(new[] { Screen.width * 2, Screen.height * 2 }, PngSize(capture._savedText.text.Substring("[SS saved]".Length)));
	}

	[Fact]
	public void EffectsAnimateWhatTheyDriveOverFrames()
	{
		GameObject fan = new GameObject("fan");
		rotateObject rotate = fan.AddComponent<rotateObject>();
		rotate._targetTransform = fan.transform;
		// These rotateObject and animationTextureCtrl fields are private, so Serialized sets them
		// by reflection.
		Serialized(rotate, "_rotateY", true);
		Serialized(rotate, "_spdY", 90f);
		UISprite sprite = new GameObject("sprite").AddComponent<UISprite>();
		spriteAnimation anim = sprite.gameObject.AddComponent<spriteAnimation>();
		anim._sprite = sprite;
		anim._baseName = "spark";
		anim._num = 10;
		anim._spd = 0.1f;
		Material screen = new Material(Shader.Find("Unlit/Texture"));
		animationTextureCtrl texture = new GameObject("screen").AddComponent<animationTextureCtrl>();
		Serialized(texture, "_targetMaterial", screen);
		Serialized(texture, "_animationSpeed", 0.09f);
		Serialized(texture, "_texCount", 4);

		// Six frames move each animation one step on. The asserts below trace the sprite to
		// spark10 at 46 frames and back to spark01 at 51. The texture's x offset steps by a
		// quarter for its four frames and wraps back to 0 by frame 40.
		EngineLoop.Run(6);

		Assert.Equal("spark02", sprite.spriteName);
		Assert.True(screen.GetTextureOffset("_MainTex") == new Vector2(0.25f, 1f), screen.GetTextureOffset("_MainTex").ToString());
		EngineLoop.Run(34);
		Assert.True(screen.GetTextureOffset("_MainTex") == new Vector2(0f, 1f), screen.GetTextureOffset("_MainTex").ToString());
		// The fan turns 90 degrees per second of game time, so its yaw equals 90 times Time.time.
		Assert.Equal(90f * Time.time, fan.transform.eulerAngles.y, 2);
		EngineLoop.Run(6);
		Assert.Equal("spark10", sprite.spriteName);
		EngineLoop.Run(5);
		Assert.Equal("spark01", sprite.spriteName);
	}

	[Fact]
	public void CamFlashEffectsFollowTheRaceState()
	{
		// camFlash's switches are static and outlast a camera, so each one is reset before the
		// camera is made.
		config._gBaseQuality = 1;
		commonVariables._currentPlace = 1;
		commonVariables._jkrState = 0;
		camFlash._flashSw = false;
		camFlash._noiseSw = false;
		commonVariables._preOverride = false;
		commonVariables._enabledOverride = false;
		camFlash._shakeSw = false;
		camFlash._grayOff = false;
		camFlash flash = FlashCamera();
		EngineLoop.Step();

		// With no switch on, the shift glitch and greyscale are already enabled and the digital
		// noise is 0.
		Assert.True(flash._noiseEff01.enabled);
		Assert.True(flash._gray.enabled);
		Assert.Equal(0f, flash._noiseEff02.amount);

		// The flash and noise switches show the flash object and raise the shift glitch to 10. By
		// 0.4 s the flash is hidden, the noise switch is cleared and the glitch is back to 0.
		camFlash._flashSw = true;
		camFlash._noiseSw = true;
		EngineLoop.Step();
		Assert.True(flash._flashObject.activeSelf);
		Assert.Equal(10f, flash._noiseEff01.amount);
		EngineLoop.RunFor(0.4f);
		Assert.False(flash._flashObject.activeSelf);
		Assert.False(camFlash._noiseSw);
		Assert.Equal(0f, flash._noiseEff01.amount);

		// The override raises the digital noise to 50, which falls to 0.3 over 0.8 s.
		commonVariables._enabledOverride = true;
		EngineLoop.Step();
		Assert.Equal(50f, flash._noiseEff02.amount);
		EngineLoop.RunFor(0.8f);
		Assert.Equal(0.3f, flash._noiseEff02.amount);
		commonVariables._enabledOverride = false;

		// _jkrState 1 turns greyscale off with a shift glitch of 0.2. After 1.1 s greyscale
		// returns with the glitch at 50, and a second later the glitch settles to 0.4.
		commonVariables._jkrState = 1;
		EngineLoop.Step();
		Assert.False(flash._gray.enabled);
		Assert.Equal(0.2f, flash._noiseEff01.amount);
		EngineLoop.RunFor(1.1f);
		Assert.True(flash._gray.enabled);
		Assert.Equal(50f, flash._noiseEff01.amount);
		EngineLoop.RunFor(1f);
		Assert.Equal(0.4f, flash._noiseEff01.amount);

		// _shakeSw is used up within one frame, and _grayOff turns greyscale off.
		camFlash._shakeSw = true;
		camFlash._grayOff = true;
		EngineLoop.Step();
		Assert.False(camFlash._shakeSw);
		Assert.False(flash._gray.enabled);
	}

	[Fact]
	public void EffectsFollowTheGraphicsSettings()
	{
		// In the mainMenu scene, with light effects off and base quality 2, bloom, glare and flare
		// that start at 1 end at 0.5, 0.9 and 0.6. The switcher also turns on SSAO, antialiasing
		// and Beautify, even with _gSSAO false.
		config._gLightEffects = false;
		config._gSSAO = false;
		config._gAntialias = true;
		config._gBaseQuality = 2;
		UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
		EngineLoop.Step();
		GameObject camera = new GameObject("Main Camera");
		AmplifyBloom.AmplifyBloomEffect bloom = camera.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
		bloom.OverallIntensity = 1f;
		bloom.LensGlareInstance.Intensity = 1f;
		bloom.LensFlareInstance.OverallIntensity = 1f;
		camera.AddComponent<glowManage>();
		imageEffectSwitcher switcher = camera.AddComponent<imageEffectSwitcher>();
		switcher._antialias = Disabled<UnityStandardAssets.ImageEffects.Antialiasing>(camera);
		switcher._ssao = Disabled<AmbientOcclusion>(camera);
		switcher._beautify = Disabled<BeautifyEffect.Beautify>(camera);
		EngineLoop.Step();

		Assert.Equal(0.5f, bloom.OverallIntensity, 3);
		Assert.Equal(0.9f, bloom.LensGlareInstance.Intensity, 3);
		Assert.Equal(0.6f, bloom.LensFlareInstance.OverallIntensity, 3);
		Assert.True(switcher._ssao.enabled);
		Assert.True(switcher._antialias.enabled);
		Assert.True(switcher._beautify.enabled);

		// In the race scene, with light effects on, antialiasing off and base quality 1, bloom
		// keeps its 1 and SSAO and antialiasing stay off.
		config._gLightEffects = true;
		config._gAntialias = false;
		config._gBaseQuality = 1;
		UnityEngine.SceneManagement.SceneManager.LoadScene("race");
		EngineLoop.Step();
		GameObject raceCamera = new GameObject("Main Camera");
		AmplifyBloom.AmplifyBloomEffect raceBloom = raceCamera.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
		raceBloom.OverallIntensity = 1f;
		raceCamera.AddComponent<glowManage>();
		imageEffectSwitcher raceSwitcher = raceCamera.AddComponent<imageEffectSwitcher>();
		raceSwitcher._antialias = Disabled<UnityStandardAssets.ImageEffects.Antialiasing>(raceCamera);
		raceSwitcher._ssao = Disabled<AmbientOcclusion>(raceCamera);
		EngineLoop.Step();

		Assert.Equal(1f, raceBloom.OverallIntensity, 3);
		Assert.False(raceSwitcher._ssao.enabled);
		Assert.False(raceSwitcher._antialias.enabled);
	}

	private static void Keys()
	{
		// Stepping once lets keyAssignSetup run its start before cInput's inputs are reset.
		new GameObject("keyAssign").AddComponent<keyAssignSetup>();
		EngineLoop.Step();
		cInput.ResetInputs();
	}

	private static screenshotCaptureSc Capture()
	{
		screenshotCaptureSc capture = new GameObject("screenshotCapture").AddComponent<screenshotCaptureSc>();
		capture._savedPanel = Child(capture.gameObject, "savedPanel");
		capture._savedText = Child(capture._savedPanel, "Text").AddComponent<TextMesh>();
		// The saved panel starts hidden, so the F11 asserts can see the capturer show it after a
		// save.
		capture._savedPanel.SetActive(false);
		return capture;
	}

	private static specterCam PhotoScene()
	{
		GameObject root = new GameObject("specterCam");
		specterCam cam = root.AddComponent<specterCam>();
		GameObject inner = Child(root, "inner");
		cam._innerObject = inner;
		cam._camera = inner.AddComponent<Camera>();
		cam._toneMapping = inner.AddComponent<TonemappingColorGrading>();
		// The grading settings are read, changed and written back through the property, so the
		// contrast of 1.2 reaches the component.
		TonemappingColorGrading.ColorGradingSettings grading = cam._toneMapping.colorGrading;
		grading.basics.contrast = 1.2f;
		cam._toneMapping.colorGrading = grading;
		cam._dof = inner.AddComponent<DepthOfField>();
		cam._motionBlur = Disabled<AmplifyMotionEffect>(inner);
		cam._ssrr = inner.AddComponent<CandelaSSRRV3>();
		cam._bloom = inner.AddComponent<AmplifyBloom.AmplifyBloomEffect>();
		// Every settings control sits under a camSettings panel that starts hidden and that Escape
		// shows.
		GameObject ui = Child(new GameObject("UI Root"), "camSettings");
		cam._camSettingsRoot = ui;
		cam._fovValue = Slider(ui, "fov", cam, "camSettingFov");
		cam._dofRange = Slider(ui, "dofRange", cam, "camSettingDofDist");
		cam._brightness = Slider(ui, "brightness", cam, "camSettingsBrightness");
		cam._contrast = Slider(ui, "contrast", cam, "camSettingsContrast");
		cam._bloomSlider = Slider(ui, "bloom", cam, "camSettingsBloom");
		cam._camSettingDofModeLabel = Child(Child(ui, "dofMode"), "Label").AddComponent<UILabel>();
		cam._ssrrLabel = Child(Child(ui, "ssrr"), "Label").AddComponent<UILabel>();
		ui.SetActive(false);
		return cam;
	}

	private static UISlider Slider(GameObject ui, string name, specterCam cam, string method)
	{
		UISlider slider = Child(ui, name).AddComponent<UISlider>();
		// The delegate calls the named specterCam method whenever the slider's value changes.
		slider.onChange.Add(new EventDelegate(cam, method));
		return slider;
	}

	private static camFlash FlashCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<EZCameraShake.CameraShaker>();
		camFlash flash = camera.AddComponent<camFlash>();
		flash._isMain = true;
		flash._flashObject = Child(camera, "flash");
		// The flash object starts hidden, so the flash test can see camFlash show it and hide it
		// again.
		flash._flashObject.SetActive(false);
		flash._noiseEff01 = Disabled<VideoGlitches.VideoGlitchShift>(camera);
		flash._noiseEff02 = Disabled<VideoGlitches.VideoGlitchNoiseDigital>(camera);
		flash._gray = Disabled<UnityStandardAssets.ImageEffects.Grayscale>(camera);
		return flash;
	}

	private static T Disabled<T>(GameObject go) where T : MonoBehaviour
	{
		// Effects start disabled, so the asserts show what the code being checked turns on.
		T effect = go.AddComponent<T>();
		effect.enabled = false;
		return effect;
	}

	private static void Serialized(object target, string field, object value)
	{
		// GetField returns null for a wrong name, so a misspelt field fails here with a
		// NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	private static int[] PngSize(string file)
	{
		byte[] png = File.ReadAllBytes(file);
		// A PNG's IHDR chunk holds width and height as big-endian 32-bit integers at bytes 16 to
		// 19 and 20 to 23.
		return new[] { png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] };
	}
}
