// The start: runs the first scene on the UnityEngine stand-in's frame loop in real time. It prints
// label text as it changes; a line typed on standard input is a key press (an empty line is Return,
// otherwise a key name such as "space" or "escape"). It ends when the game quits or loads a scene.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		string loaded = null;
		SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;
		FirstScene.Build();
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Enqueue(line);
			}
		});
		reader.IsBackground = true;
		reader.Start();
		Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
		while (!EngineLoop.QuitRequested && loaded == null)
		{
			while (lines.TryDequeue(out string line))
			{
				try
				{
					Input.PressKey(line.Trim() == "" ? KeyCode.Return : Input.KeyFromName(line));
				}
				catch (ArgumentException e)
				{
					Console.WriteLine(e.Message);
				}
			}
			EngineLoop.Step();
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				if (!shown.TryGetValue(label, out string text) || text != label.text)
				{
					shown[label] = label.text;
					Console.WriteLine("[" + label.transform.parent.name + "/" + label.name + "] " + label.text);
				}
			}
			Thread.Sleep((int)(EngineLoop.FrameStep * 1000f));
		}
		Console.WriteLine(loaded == null ? "The game quit." : "The game loaded the scene \"" + loaded + "\".");
		return 0;
	}
}
