// The first scene of the game, as the engine would load it: the objects that startScene looks up
// and startScene itself with its public fields set as the scene sets them.
using UnityEngine;

public static class FirstScene
{
	/// <summary>
	/// Builds the camera, a "UI Root" with logo, credit, gamepadInfo and inputName panels, and the
	/// startScene component. It then fills startScene's public fields with the four tweens, the
	/// name label and the SteamManager object, and returns the component.
	/// </summary>
	public static startScene Build()
	{
		GameObject cam = new GameObject("Main Camera");
		// This tag is what lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject root = new GameObject("UI Root");
		GameObject logo = Child(root, "logo");
		TweenAlpha logoTw = Tween(logo);
		Child(logo, "Sprite").AddComponent<UISprite>();
		Child(logo, "Sprite (1)").AddComponent<UISprite>();
		GameObject credit = Child(root, "credit");
		TweenAlpha creditTw = Tween(credit);
		Child(credit, "Label").AddComponent<UILabel>();
		GameObject gamepad = Child(root, "gamepadInfo");
		TweenAlpha gamepadTw = Tween(gamepad);
		Child(gamepad, "Sprite").AddComponent<UISprite>();
		Child(gamepad, "Label").AddComponent<UILabel>();
		GameObject inputName = Child(root, "inputName");
		TweenAlpha inputNameTw = Tween(inputName);
		UILabel inputNameValue = Child(inputName, "Label").AddComponent<UILabel>();
		GameObject steamManager = new GameObject("SteamManager");
		startScene scene = new GameObject("startScene").AddComponent<startScene>();
		scene._logoTw = logoTw;
		scene._creditTw = creditTw;
		scene._gamepadTw = gamepadTw;
		scene._inputName = inputNameTw;
		scene._inputNameValue = inputNameValue;
		scene._steamManager = steamManager;
		return scene;
	}

	/// <summary>
	/// Makes an empty GameObject under parent. Passing false to SetParent keeps its local position,
	/// rotation and scale as created rather than its world placement.
	/// </summary>
	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// Adds a TweenAlpha set to fade from 0 to 1 but left disabled, so nothing fades until
	/// something enables it.
	/// </summary>
	private static TweenAlpha Tween(GameObject target)
	{
		TweenAlpha tween = target.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		tween.enabled = false;
		return tween;
	}
}
