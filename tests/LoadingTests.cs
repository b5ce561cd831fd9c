/*
 * Checks the loading scene: a loadingScenes component shows a tip in the current language and
 * loads the scene named in commonVariables. A mod race course is loaded as raceC01 with the mod
 * scene added on top. Each test collects the sceneLoaded events in _loaded, in load order, and
 * compares them afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : GameTest
{
	private readonly List<(string name, LoadSceneMode mode)> _loaded = new List<(string, LoadSceneMode)>();

	public LoadingTests()
	{
		// Records the name and mode of each finished load, so tests can check both order and mode.
		SceneManager.sceneLoaded += (scene, mode) => _loaded.Add((scene.name, mode));
	}

	/// <summary>
	/// Returns the tips label, so tests can read which tip was shown.
	/// </summary>
	private static UILabel LoadingScene()
	{
		GameObject root = new GameObject("UI Root");
		loadingScenes loading = new GameObject("loadingSystem").AddComponent<loadingScenes>();
		loading._progressBar = Child(root, "progressBar").AddComponent<UISprite>();
		loading._tipsLabel = Child(root, "tips").AddComponent<UILabel>();
		return loading._tipsLabel;
	}

	[Fact]
	public void LoadingShowsATipAndLoadsTheNamedScene()
	{
		config._language = 0;
		commonVariables._loadSceneName = "mainMenu";
		commonVariables._currentCourseNumber = 1;
		UILabel tips = LoadingScene();

		Assert.True(EngineLoop.RunUntil(() => _loaded.Count > 0, 100));

		Assert.Contains(tips.text, loadingScenes._tipsJP);
		Assert.Equal(new[] { ("mainMenu", LoadSceneMode.Single) }, _loaded);
		Assert.Equal("mainMenu", SceneManager.GetActiveScene().name);
		// The loading system object is gone once the named scene has loaded.
		Assert.Null(GameObject.Find("loadingSystem"));
	}

	[Fact]
	public void ModCoursesLoadTheRaceSystemsWithTheModSceneOnTop()
	{
		ModPartManagment._modSceneNames = new[] { "Assets/ModScenes/raceC07.unity", "Assets/ModScenes/raceC08.unity" };
		commonVariables._loadSceneName = "raceC07";
		commonVariables._currentCourseNumber = 7;
		LoadingScene();

		EngineLoop.Run(40);

		Assert.Equal(2, _loaded.Count);
		// Course 7 is named in _modSceneNames, so raceC01 loads first and the mod scene follows
		// additively, leaving raceC01 active.
		Assert.Equal(("raceC01", LoadSceneMode.Single), _loaded[0]);
		Assert.EndsWith("raceC07.unity", _loaded[1].name);
		Assert.Equal(LoadSceneMode.Additive, _loaded[1].mode);
		Assert.Equal("raceC01", SceneManager.GetActiveScene().name);
		Assert.True(SceneManager.GetSceneByName(_loaded[1].name).isLoaded);
	}

	[Fact]
	public void TipsAreJapaneseOrElseEnglish()
	{
		config._language = 4;
		commonVariables._loadSceneName = "mainMenu";
		UILabel tips = LoadingScene();

		EngineLoop.Step();

		Assert.Contains(tips.text, loadingScenes._tipsEN);
		// Language 4 is set back to 1 and gets English tips; getTips does the same for language 2.
		Assert.Equal(1, config._language);
		Assert.Contains(loadingScenes.getTips(), loadingScenes._tipsEN);
		config._language = 2;
		Assert.Contains(loadingScenes.getTips(), loadingScenes._tipsEN);
		Assert.Equal(1, config._language);
		config._language = 0;
		Assert.Contains(loadingScenes.getTips(), loadingScenes._tipsJP);
	}

	[Fact]
	public void OnlyModRaceCoursesTakeTheModScene()
	{
		ModPartManagment._modSceneNames = null;
		commonVariables._currentCourseNumber = 3;
		commonVariables._loadSceneName = "raceC03";
		LoadingScene();
		EngineLoop.Run(40);
		commonVariables._currentCourseNumber = 7;
		commonVariables._loadSceneName = "gpResult";
		LoadingScene();
		EngineLoop.Run(40);

		// With no mod scene names, and for a scene that isn't a race, each load is a single plain
		// load, even on course 7.
		Assert.Equal(new[] { ("raceC03", LoadSceneMode.Single), ("gpResult", LoadSceneMode.Single) }, _loaded);
	}
}
