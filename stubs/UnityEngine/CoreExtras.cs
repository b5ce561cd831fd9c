// Stand-in for members of Unity's SceneManager that the core stand-in lacks: a scene found by name is
// the active one or one loaded on top of it (additively), else an invalid (not loaded) one.
using System;

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		public static Scene GetSceneByName(string name)
		{
			Scene active = GetActiveScene();
			return active.name == name || _loaded.Contains(name) ? new Scene { name = name } : default(Scene);
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.IsValid())
			{
				return false;
			}
			SetActiveScene(scene.name);
			return true;
		}

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			return UnloadSceneAsync(scene.name);
		}

		public static void MoveGameObjectToScene(GameObject go, Scene scene)
		{
			//objects are not kept per scene here; the object stays where it is
		}
	}
}
