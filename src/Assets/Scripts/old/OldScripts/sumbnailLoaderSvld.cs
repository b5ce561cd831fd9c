/*
 * Builds the save/load thumbnail grid inside an NGUI scroll view and adds two extra page buttons.
 * openSvld freezes the camera and building, starts loadSumbnail, and creates the custom-data
 * button, plus a debug one when ModEngine._usingDebug is set. The openSvldSlot methods pick the
 * page by setting _currentSelectSlot and the ModSaveData custom/debug flags, which loadSumbnail
 * and each spawned svldSumbBtn then read. loadSumbnail replaces the old thumbnails with one per
 * slot, laid out in rows and named by global slot number, and stops at the first slot with no
 * saved name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using kayac;

public class sumbnailLoaderSvld : MonoBehaviour {

	public GameObject _scrollview;
    private int _loadXpos;
	private int _loadYpos;
	public int _loadCount;
	public UIScrollView _svScrollView;
	float _svScrollPosMachine;
	float _svScrollPosWep;
	/// <summary>
	/// Indexed by slotNum, which starts at 1, so entry 0 stays unused and entries 1–50 hold one
	/// page of thumbnails.
	/// </summary>
	GameObject[] _loadedSumbs = new GameObject[51];
	/// <summary>
	/// Shared page index: 0–5 are numbered pages of 50 slots each, 6 is the custom page and 7 the
	/// debug custom page.
	/// </summary>
	public static int _currentSelectSlot;

    bool _customDataButtonMade;
    public GameObject _CustomDataButtonObj;
    public UILabel _CustomDataButtonUILabel;
    public UIButton _CustomDataButton;
    bool _debugCDButtonMade;
    public GameObject _debugCDButtonObj;


    public void openSvld(){
		openSvldCommonProcess ();
        CreateCustomDataButton();
        if (ModEngine._usingDebug)
        {
            CreateDebugCDButton();
        }
    } 
    
	/// <summary>
	/// Each page handler only records the page and flags and resets the scroll; it does not rebuild
	/// the thumbnails itself.
	/// </summary>
	public void openSvldSlot1(){
		_currentSelectSlot = 0;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

	public void openSvldSlot2(){
		_currentSelectSlot = 1;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

	public void openSvldSlot3(){
		_currentSelectSlot = 2;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

	public void openSvldSlot4(){
		_currentSelectSlot = 3;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

	public void openSvldSlot5(){
		_currentSelectSlot = 4;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

	public void openSvldSlot6(){
		_currentSelectSlot = 5;
		ModSaveData._isCustomData = false;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition ();
	}

    public void openSvldSlotCustom()
    {
        // With _isCustomData set, loadSumbnail spawns a single thumbnail named after
        // ModSaveData._customDataSlot instead of 50 numbered ones.
        _currentSelectSlot = 6;
        ModSaveData._isCustomData = true;
        ModSaveData._isDebugCD = false;
        _svScrollView.ResetPosition();
    }

    public void openSvldSlotCustomDebug()
    {
        _currentSelectSlot = 7;
        ModSaveData._isCustomData = true;
        ModSaveData._isDebugCD = true;
        _svScrollView.ResetPosition();
    }

    private void openSvldCommonProcess(){
		commonVariables._cameraActionStop = true;
		commonVariables._fleezeBuilding = true;
		if (commonVariables._currentPlace >= 4) {
			_svScrollView.ResetPosition ();
		} else {
			_svScrollView.ResetPosition ();
		}
		StartCoroutine (loadSumbnail());
	}

	/// <summary>
	/// Stores the scroll view's vertical offset in the weapon field at places 4 and up, and in the
	/// machine field otherwise.
	/// </summary>
	public void closeSvld(){
		commonVariables._cameraActionStop = false;
		if(commonVariables._currentPlace >= 4){
			_svScrollPosWep = _scrollview.transform.localPosition.y;
		}else{
			_svScrollPosMachine = _scrollview.transform.localPosition.y;
		}
	}

	//サムネイル切り替え
	private IEnumerator loadSumbnail(){
        // Raised for the whole load and lowered at the end, while the yields below let frames run
        // in between.
        commonVariables._fleezeControl++;
        
		foreach (GameObject sumb in _loadedSumbs) {
			GameObject.Destroy (sumb);
		}
		// Destroy takes effect at the end of the frame, so one frame passes before the references
		// are dropped and unused assets are unloaded.
		yield return null;//消えるのを待つ。

		for (var i = 1; i < _loadedSumbs.Length;i++){
			_loadedSumbs [i] = null;
		}
		Resources.UnloadUnusedAssets ();

		_loadXpos = -386;
		_loadYpos = 377;
		float _scrollSize = _scrollview.GetComponent<UIPanel>().width;
		// Example: a panel 1600 wide gives 3 columns and, with integer division, (1600 - 1500) / 4
		// = 25 spacing, so x runs -386, 139, 664 before wrapping.
		int _columnCount = Mathf.FloorToInt (_scrollSize / 500);
		int _xInterval = Mathf.RoundToInt (_scrollSize - _columnCount * 500)/(_columnCount+1);
		int _currentColumnCount = 0;
        int _slotEnd;
        if (ModSaveData._isCustomData)
        {
            _slotEnd = 1;
        }
        else
        {
            _slotEnd = 50;
        }
		for (int slotNum = 1;slotNum <= _slotEnd;slotNum++){//サムネイル数分だけループ
			yield return null;
			
			GameObject sumbObj = (GameObject)Instantiate(Resources.Load("UI/sumbnailSvld"), Vector3.zero, Quaternion.identity);
			sumbObj.transform.parent = _scrollview.transform;
			sumbObj.transform.localPosition = new Vector3 (_loadXpos, _loadYpos, 0);
			sumbObj.transform.localScale = new Vector3 (1, 1, 1);
            if (ModSaveData._isCustomData)
            {
                sumbObj.name = (ModSaveData._customDataSlot).ToString();
            }
            else
            {
                // Global slot number is page index times 50 plus slotNum, e.g. page index 2 and
                // slot 1 give 101; svldSumbBtn parses this name back to an int.
                sumbObj.name = (slotNum + _currentSelectSlot * 50).ToString();
            }
			
			_loadedSumbs [slotNum] = sumbObj;

			// Each step is 500 plus the gap; after _columnCount items x returns to -386 and y
			// drops 316 for the next row.
			_loadXpos = _loadXpos + (500 + _xInterval);
			_currentColumnCount++;
			if (_currentColumnCount >= _columnCount) {
				_currentColumnCount = 0;
				_loadYpos = _loadYpos - 316;
				_loadXpos = -386;
			}

			string _num = string.Empty;
			if (commonVariables._currentPlace <= 3) {//マシンの段
                if (ModSaveData._isCustomData)
                {
                    _num = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name");
                }
                else
                {
                    _num = SaveData.GetString("slot_" + (slotNum + _currentSelectSlot * 50) + "_name");
                }
			} else {
                if (ModSaveData._isCustomData)
                {
                    _num = ModSaveData.GetStringCustomWeapon("wepSlot_" + ModSaveData._customDataSlot + "_name");
                }
                else
                {
                    _num = SaveData.GetString("wepSlot_" + (slotNum + _currentSelectSlot * 50) + "_name");
                }
			}

			// A null name marks the first empty slot: _loadCount records its number and slotNum is
			// pushed past _slotEnd so the loop ends after this pass. The empty thumbnail stays
			// except at place 0.
			if(_num == null){
				_loadCount = slotNum;
				slotNum = 999;
				if (commonVariables._currentPlace == 0) {//トップなら空のサムネを消す。
					GameObject.Destroy (sumbObj);
				}
			}
			
			yield return null;
		} 

        commonVariables._fleezeControl--;
        yield return null;
    }

    #region CDButton

    public void CreateCustomDataButton()
    {
        if (!_customDataButtonMade)
        {
            // Clones the page-5 button as a child of the original, then shifts it 51 left and 169
            // up.
            _CustomDataButtonObj = Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/saveMenu/btn_page05"), GameObject.Find("UI Root/vanish/leftSide/Container/saveMenu/btn_page05").transform) as GameObject;
            _CustomDataButtonObj.transform.localPosition = new Vector3(_CustomDataButtonObj.transform.localPosition.x - 51.0f, _CustomDataButtonObj.transform.localPosition.y + 169.0f, _CustomDataButtonObj.transform.localPosition.z);//Move the button into position
            _CustomDataButtonObj.name = "btn_customdata";//Rename
            _CustomDataButtonObj.transform.Find("Label").GetComponentInChildren<UILabel>().text = "Custom Data";//Change the text for the button
            // Rewires the click so the clone opens the custom page rather than page 5.
            EventDelegate.Remove(_CustomDataButtonObj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(openSvldSlot5));
            EventDelegate.Add(_CustomDataButtonObj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(openSvldSlotCustom));
            _customDataButtonMade = true;//Make it so you dont accidentally create more than one button
        }
    }
    
    public void CreateDebugCDButton()
    {
        if (!_debugCDButtonMade)
        {
            // Built like the custom button, but cloned from the page-6 button, shifted 173 left,
            // and rewired from openSvldSlot6 to the debug custom page.
            _debugCDButtonObj = Instantiate(GameObject.Find("UI Root/vanish/leftSide/Container/saveMenu/btn_page06"), GameObject.Find("UI Root/vanish/leftSide/Container/saveMenu/btn_page06").transform) as GameObject;
            _debugCDButtonObj.transform.localPosition = new Vector3(_debugCDButtonObj.transform.localPosition.x - 173.0f, _debugCDButtonObj.transform.localPosition.y + 169.0f, _debugCDButtonObj.transform.localPosition.z);//Move the button into position
            _debugCDButtonObj.name = "btn_customdatadebug";//Rename
            _debugCDButtonObj.transform.Find("Label").GetComponentInChildren<UILabel>().text = "Decrypt";//Change the text for the button
            EventDelegate.Remove(_debugCDButtonObj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(openSvldSlot6));
            EventDelegate.Add(_debugCDButtonObj.GetComponent<UIButton>().onClick, new EventDelegate.Callback(openSvldSlotCustomDebug));
            _debugCDButtonMade = true;//Make it so you dont accidentally create more than one button
        }
    }

#endregion
}
