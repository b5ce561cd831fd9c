using UnityEngine;
/// <summary>
/// テストシーン等におけるインタンスを解決します。
/// このコードは、通常(ゲーム本編)は含まれません。
/// このコードをテスト用のシーンにアタッチして下さい。
/// </summary>
public class testScene : MonoBehaviour {
	void Awake()
	{
		//テストシーンのときはゲーム本編をスキップして走る。
		commonVariables._currentPlace = 1;
		commonVariables._cv_raceStatus = 2;
		config._debugRaceMode = true;
		// Offline mode lets the test scene run without connecting to a Photon server.
		PhotonNetwork.offlineMode = true;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
