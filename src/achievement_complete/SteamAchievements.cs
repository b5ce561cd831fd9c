/*
 * Caches Steam achievement unlock states in a static dictionary keyed by API name. Static calls
 * query, unlock and relock achievements through SteamUserStats. Awake stores the component as
 * Instance and fills the cache. Later calls to Initialize do nothing after the first full pass.
 * Unlock and Lock compare against the cache and call Steam only when the cached state differs.
 * GetAchievement and UnlockAchievement return false without contacting Steam while
 * config._isGameSaving is off. Every query returns false or an empty string while SteamManager is
 * not initialized.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Steamworks;

/// <summary>
/// Wrapper for activating Steam achievements
/// </summary>
internal class SteamAchievements : MonoBehaviour {

    public bool dontDestroyOnLoad = true;

	/// <summary>
	/// UnlockAchievement and LockAchievement index this directly, so the name must have been loaded
	/// by Initialize.
	/// </summary>
	public static Dictionary<string, bool> achievements = new Dictionary<string, bool>();

	// Singleton instance of SteamAchievements.
	public static SteamAchievements Instance { get; set; }

	//デバッグ用
	public bool appIDDebugLog;
	public bool steamUserDebugLog;
	/// <summary>
	/// Set only after a complete pass, so the loading loop runs once per component instance.
	/// </summary>
	private bool initializeFlg;
	
	//Steamのゲーム固有のID
	private CGameID m_GameID;
	/// <summary>
	/// スチーム上のユーザ統計が保存されたときのコールバック
	/// </summary>
	private Callback<UserAchievementStored_t> m_UserAchievementStored;
	
	
	private void Awake()
	{
		if (dontDestroyOnLoad){
			DontDestroyOnLoad(gameObject);
		}
		// Each Awake overwrites Instance, so the most recently awakened component is the one the
		// static calls use.
		Instance = gameObject.GetComponent<SteamAchievements>();
		Initialize();
	}
	
	private void Start(){
		if (!SteamManager.Initialized) {
			return;
		}
	}
	
	private void OnEnable(){
		if (!SteamManager.Initialized) {
			return;
		}
	}
	
	private void Initialize()	{
	if(initializeFlg){return;}
		
		if (Debug.isDebugBuild && appIDDebugLog) {
			m_GameID = new CGameID(SteamUtils.GetAppID());
			Debug.Log("AppID:" + m_GameID.ToString());
		}
		
		if (Debug.isDebugBuild && steamUserDebugLog) {
			string name = SteamFriends.GetPersonaName();
			Debug.Log("Steam User;" + name);
		}
		
//実績のステータスを取得
//後からアチーブメント名と獲得状態をディクショナリに登録
//クリアDicもリセットする
		achievements.Clear();
		// Walks indices 0 to GetNumAchievements-1, reading each name and its unlocked flag.
		// Add-or-overwrite keeps one entry per name.
		for (uint iAchievement = 0; iAchievement < SteamUserStats.GetNumAchievements (); iAchievement++) {
			string name = SteamUserStats.GetAchievementName (iAchievement);
			bool achieved;
			bool returned = SteamUserStats.GetAchievement (  name, out achieved);
			
			if(!achievements.ContainsKey(name)){
				achievements.Add(name, achieved);
			}
			else{
				achievements[name] = achieved;
			}
		}
		initializeFlg = true;
	}

	/// <summary>
	/// Determines whether the player achievement is stored on Steam by API name.
	/// </summary>
//Apiに問い合わせて獲得状態をboolで返します
	public static bool GetAchievement(string achievementAPIName, out bool achieved){
        // Both early exits set achieved to false as well as returning false.
        if (!config._isGameSaving) {
            achieved = false;
            return false;
        }

        if (!SteamManager.Initialized) {
			achieved = false;
			return false;
		}
		// Makes sure the cache is loaded, although the answer comes straight from Steam rather
		// than from the cache.
		Instance.Initialize();
		return SteamUserStats.GetAchievement(achievementAPIName, out achieved);
	}
	
	/// <summary>
	/// Gets the Display name of the achievement.
	/// </summary>
//アチーブメントの表示名を返す。
	public static string GetAchievementDisplayName (string achievementAPIName) {
		if (!SteamManager.Initialized) {
			return string.Empty;
		}
		string name = SteamUserStats.GetAchievementDisplayAttribute(achievementAPIName, "name");
		return name;
	}
	
	/// <summary>
	/// Unlocks an Steam achievement.
	/// </summary>
	public static bool UnlockAchievement(string achievementAPIName){
        if (!config._isGameSaving) {
            Debug.Log("skip achievement");
            return false;
        }

        if (SteamManager.Initialized) {
			Instance.Initialize();

            // Only a cached "locked" entry leads to SetAchievement. The cache is marked unlocked
            // before Steam is called. An entry that is already unlocked returns true with no Steam
            // call.
            if (!achievements[achievementAPIName]) {
                achievements[achievementAPIName] = true;
                Debug.Log("achievementAPIName");
                return SteamUserStats.SetAchievement(achievementAPIName);
            } else {
                return true;
            }
		}
		return false;
	}
	
	/// <summary>
	/// Locks an Steam achievement.
	/// </summary>
	public static bool LockAchievement(string achievementAPIName){
		if (!SteamManager.Initialized) {
			return false;
		}
		Instance.Initialize();
		// Mirrors UnlockAchievement: ClearAchievement is called only when the cache says unlocked,
		// and otherwise the method returns true.
		if(achievements[achievementAPIName]){
		achievements[achievementAPIName] = false;
			return SteamUserStats.ClearAchievement(achievementAPIName);
		}
		else{
			return true;
		}
	}
}
