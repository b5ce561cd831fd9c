// Stand-in for Steamworks.NET's SteamManager component: Awake tries SteamAPI.Init(), which fails
// here (no Steam client), so Initialized stays false.
using UnityEngine;
using Steamworks;

public class SteamManager : MonoBehaviour
{
	private static SteamManager s_instance;

	private bool m_bInitialized;

	public static bool Initialized => s_instance != null && s_instance.m_bInitialized;

	private void Awake()
	{
		if (s_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		m_bInitialized = SteamAPI.Init();
	}

	private void OnDestroy()
	{
		if (s_instance == this)
		{
			s_instance = null;
		}
	}
}
