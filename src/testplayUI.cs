/*
 * Holds test-play menu settings: course, CPU count, CPU level and locked rank. Arrow-button
 * handlers step these, update their labels, and play sound 3 on a change or 2 at a limit. Courses
 * 1–6 are built in and use the atlas saved in Start. Higher numbers map to
 * ModTrackManager._ModTrackNames starting at index 7 and use the mod atlas, and mod names starting
 * with "1" are skipped while stepping. playStart copies the settings into commonVariables for an
 * offline race, sets the scene to load, and opens the "loading" scene. Start must run before any
 * course change because it saves the built-in atlas.
 */
using UnityEngine;

public class testplayUI : MonoBehaviour {

    public UILabel _value01;
    public UILabel _value02;
    public UILabel _value03;
    public UILabel _value04;
    public UILabel _value05;
    public UISprite _coursePic;

    /// <summary>
    /// Range 10–40 in steps of 2.
    /// </summary>
    private int _cpuLevel = 20;
    /// <summary>
    /// Range 0–5. It is shown through _cpuNumNames, so 0 displays "none".
    /// </summary>
    private int _cpuNum = 0;

    private int _spRules = 0;

    /// <summary>
    /// Range 0–6, labelled through _cpuNumNames, so 0 displays "none".
    /// </summary>
    private int _lockRank = 0;

    /// <summary>
    /// 1–6 are built-in courses; 7 and above are mod tracks.
    /// </summary>
    private int _currentCourseNumber = 1;

    private string[] _cpuNumNames = new string[]{"none", "1","2","3","4","5","6" };

    private UIAtlas _vanillaAtlas;

	public void playStart () {
        playerParameter.saveLastPlayerMachine();

        //ロードシーンから最後にレースをするのでここでゲームスタートのメソッドを作る
        commonVariables.initVarBeforeRace();
        // Every one of the six slots gets the same CPU level.
        commonVariables._cpuLevel = new int[]{_cpuLevel, _cpuLevel, _cpuLevel, _cpuLevel, _cpuLevel, _cpuLevel};

        commonVariables._currentCourseNumber = _currentCourseNumber;
        // Adding one counts the player, so 3 CPUs give 4 racers. The field itself is incremented.
        _cpuNum += 1;
        commonVariables._currentRacingPlayerNumbers = _cpuNum;

        commonVariables._lockRank = _lockRank;

        commonVariables._raceMode = 0;
        commonVariables._maxLap = 999;
        commonVariables._currentPlace = 1;
        commonVariables._useReverseshift = true;

        string tmpCourseNumberStr = _currentCourseNumber.ToString();
        // Pads to two digits, so course 3 gives scene "raceC03" while 12 gives "raceC12".
        if(tmpCourseNumberStr.Length == 1) {
            tmpCourseNumberStr = "0" + tmpCourseNumberStr;
        }
        
        PhotonNetwork.offlineMode = true;
        commonVariables._isOnline = false;

        // Machine codes for CPU slots; the first entry is empty.
        commonVariables._cpuUsing = new string[]{"","001","002","003","101","201",};//Cpuの機体を指定　なにも指定しないなら未定　プレイヤーと数をかぶらないように
		commonVariables._onlinePlayerBuildingData = new string[6,5];

		commonVariables._loadSceneName = "raceC" + tmpCourseNumberStr;

        UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
	}
	
	public void courseLeft () {
		if (_currentCourseNumber != 1) {
			_currentCourseNumber--;

            // Steps back past mod tracks whose name starts with "1". The test needs a number of 7
            // or more, so it stops at course 6 at the latest.
            while(_currentCourseNumber >= 7 &&  ModTrackManager._ModTrackNames[_currentCourseNumber - 7].Substring(0, 1) == "1") {
                _currentCourseNumber--;
            }

            _value01.text = singleData._courseData[_currentCourseNumber,0];

            if(_currentCourseNumber >6) {
                _coursePic.atlas = ModPartManagment._ModAtlas;
            } else {
                _coursePic.atlas = _vanillaAtlas;
            }
            // For example, course 8 gives sprite "c08" and course 12 gives "c012".
            _coursePic.spriteName = "c0" + _currentCourseNumber;
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void courseRight () {
        // The last valid number is 6 plus the count of mod tracks.
        if (_currentCourseNumber != 6 + ModTrackManager._ModTrackNames.Length) {
            _currentCourseNumber++;

            // Steps forward past mod tracks starting with "1". If it reaches the last number while
            // still skipping, it resets to 6 and plays sound 2, then still shows course 6 with
            // sound 3.
            while(_currentCourseNumber >= 7 &&  ModTrackManager._ModTrackNames[_currentCourseNumber - 7].Substring(0, 1) == "1") {
                if(_currentCourseNumber == 6+ModTrackManager._ModTrackNames.Length) {//末尾までいった場合最初に戻す それでも一周
                    _currentCourseNumber = 6;
                    SoundManager.Instance.PlaySE(2);
                    break;
                }
                _currentCourseNumber++;
            }



            if(_currentCourseNumber>6) {
                _coursePic.atlas = ModPartManagment._ModAtlas;
            } else {
                _coursePic.atlas = _vanillaAtlas;
            }


            _value01.text = singleData._courseData[_currentCourseNumber, 0];
            _coursePic.spriteName = "c0" + _currentCourseNumber;
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void cpuNumLeft () {
        if (_cpuNum != 0) {
            _cpuNum--;
            _value02.text = _cpuNumNames[_cpuNum];
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }


    }

    public void cpuNumRight () {
        // At most 5 CPUs can be chosen.
        if (_cpuNum != 5) {
            _cpuNum++;
            _value02.text = _cpuNumNames[_cpuNum];
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void cpuLevelLeft () {
        // Each step changes the level by 2; for example, 20 becomes 18.
        if (_cpuLevel != 10) {
            _cpuLevel -= 2;
            _value03.text = _cpuLevel.ToString ();
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void cpuLevelRight () {
        if (_cpuLevel != 40) {
            _cpuLevel += 2;
            _value03.text = _cpuLevel.ToString ();
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void fixedRankLeft () {
        if (_lockRank != 0) {
            _lockRank -= 1;
            // Reuses the CPU count labels, so rank 0 shows "none" and 1–6 show their digit.
            _value05.text = _cpuNumNames[_lockRank];
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }

    public void fixedRankRight () {
        if (_lockRank != 6) {
            _lockRank += 1;
            _value05.text = _cpuNumNames[_lockRank];
            SoundManager.Instance.PlaySE(3);
        }
        else {
            SoundManager.Instance.PlaySE(2);
        }

    }


    public void Start () {
        // The scene's atlas is saved first so built-in courses can switch back to it.
        _vanillaAtlas = _coursePic.atlas;
        // Instantiates a copy of the atlas used by the "ui/sumbnail" resource's sprite as the main
        // atlas, then calls UIAtlasAdder.
        ModPartManagment._mainAtlas = (UIAtlas)Instantiate(Resources.Load<GameObject>("ui/sumbnail").GetComponent<UISprite>().atlas);
        ModPartManagment.UIAtlasAdder();

    }



}
