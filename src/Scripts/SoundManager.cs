using UnityEngine;

// The game's sound player, one for the whole game (kept between scenes). The clips are not in
// this repository: it keeps what is played (last SE, last voice) and the volumes.
public class SoundManager : MonoBehaviour
{
	public class SoundVolume
	{
		public float BGM = 1.0f;//0..1
		public float SE = 1.0f;
		public float Voice = 1.0f;
	}

	private static SoundManager _instance;

	public SoundVolume volume = new SoundVolume();

	public int _lastSE = -1;
	public int _lastVoice = -1;
	public int _seCount = 0;//SEs played since start
	public int _voiceCount = 0;

	public static SoundManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject("SoundManager");
				_instance = obj.AddComponent<SoundManager>();
				DontDestroyOnLoad(obj);
			}
			return _instance;
		}
	}

	private void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		volume.BGM = (float)config._sBGMvol * 0.1f;
		volume.SE = (float)config._sSEvol * 0.08f;
		volume.Voice = (float)config._sVOICEvol * 0.1f;
	}

	public void PlayBGM(int index)//index: course number, -1 menu, -2 garage
	{
	}

	public void PlaySE(int index)
	{
		PlaySE(index, -1, 1f);
	}

	public void PlaySE(int index, int channel, float volumeScale)
	{
		_lastSE = index;
		_seCount++;
	}

	public void PlayVoice(int voiceType, int index)
	{
		_lastVoice = index;
		_voiceCount++;
	}
}
