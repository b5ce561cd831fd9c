// Stand-in for members of Unity's SceneManager that the core stand-in lacks: one scene is loaded at a
// time here, so a scene found by name is the active one or an invalid (not loaded) one.
using System;

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		public static Scene GetSceneByName(string name)
		{
			Scene active = GetActiveScene();
			return active.name == name ? active : default(Scene);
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
