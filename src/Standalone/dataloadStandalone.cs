/*
 * Loads a saved machine (parts code, colour, left and right weapon codes and name) from the
 * selected save slot, or from the custom data slot, into the three builders and into the main or
 * sub fields of playerParameter, then has the builders rebuild. openWin and openClose hide or show
 * two optional objects, set the loading flag and play a sound. The two public load methods check
 * that the slot holds a machine, fade the UI out and start the loadMD coroutine. The coroutine
 * waits for the shared _fleezeControl counter to reach zero, holds one count while loading, and
 * releases it once all three builders report complete.
 */
using UnityEngine;
using System.Collections;

public class dataloadStandalone : MonoBehaviour{
    public buildMachine _buildMachine;
    public buildWeapon _buildWepL;
    public buildWeapon _buildWepR;
    public machineBuildingData _buildData;
    public TweenAlpha _uiAlpha;

    /// <summary>
    /// Set when loadMD starts and cleared only at its end, so a press during a load still fades the
    /// UI and plays a sound but starts no second coroutine.
    /// </summary>
    bool _running = false;

    public GameObject _misc;
    public GameObject _misc2;

    public void openWin(){
        if (_misc != null)
            _misc.SetActive(false);

        if (_misc2 != null)
            _misc2.SetActive(false);

        commonVariables._isShowLoading = true;
        SoundManager.Instance.PlaySE(3, -1, 1f);
    }

    public void openClose(){
        if (_misc != null)
            _misc.SetActive(true);

        if (_misc2 != null)
            _misc2.SetActive(true);

        commonVariables._isShowLoading = false;
        commonVariables._cameraActionStop = false;
        SoundManager.Instance.PlaySE(2, -1, 1f);
    }

    public void loadMachineDataMain(){
        string saveKey;

        if (!ModSaveData._isCustomData)
            saveKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
        else
            saveKey = "slot_" + ModSaveData._customDataSlot + "_machine";

        // Only the store that matches _isCustomData is checked. A missing key yields "none", so
        // sound 2 plays and the method returns before any fade.
        if (SaveData.GetString (saveKey, "none") == "none" && !ModSaveData._isCustomData) {
            SoundManager.Instance.PlaySE(2, -1, 1f);
            return;
        }

        if (ModSaveData.GetStringCustomMachine (saveKey, "none") == "none" && ModSaveData._isCustomData) {
            SoundManager.Instance.PlaySE(2, -1, 1f);
            return;
        }

        _uiAlpha.PlayReverse ();

        if(!_running){
            _running = true;
            StartCoroutine(loadMD(true));
        }

        SoundManager.Instance.PlaySE(0, -1, 1f);
    }

    /// <summary>
    /// Same checks as loadMachineDataMain, but the coroutine writes into the Sub fields of
    /// playerParameter.
    /// </summary>
    public void loadMachineDataSub(){
        string saveKey;

        if (!ModSaveData._isCustomData)
            saveKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
        else
            saveKey = "slot_" + ModSaveData._customDataSlot + "_machine";

        if (SaveData.GetString (saveKey, "none") == "none" && !ModSaveData._isCustomData) {
            SoundManager.Instance.PlaySE(2, -1, 1f);
            return;
        }

        if (ModSaveData.GetStringCustomMachine (saveKey, "none") == "none" && ModSaveData._isCustomData) {
            SoundManager.Instance.PlaySE(2, -1, 1f);
            return;
        }

        _uiAlpha.PlayReverse ();

        if(!_running){
            _running = true;
            StartCoroutine(loadMD(false));
        }

        SoundManager.Instance.PlaySE(0, -1, 1f);
    }

    //A value of the selected save slot, or of the custom data slot when custom data is used
    string loadSlot(string key){
        if (ModSaveData._isCustomData)
            return ModSaveData.GetStringCustomMachine ("slot_" + ModSaveData._customDataSlot + key, string.Empty);
        return SaveData.GetString ("slot_" + commonVariables._currentSelectedSaveSlot + key, string.Empty);
    }

    IEnumerator loadMD(bool _isMain){
        Debug.Log ("fCtrl: " + commonVariables._fleezeControl);
        yield return new WaitForSeconds(0.2f);

        // Waits until no other holder has a count on _fleezeControl.
        while(commonVariables._fleezeControl > 0){
            yield return null;
        }

        // Resetting before the increment makes the count exactly 1 even if it had gone negative.
        commonVariables._fleezeControl = 0;
        commonVariables._fleezeControl++;
        yield return new WaitForSeconds(0.2f);
        _buildMachine._partsCode = loadSlot ("_machine");

        // Only the player copy passes through BuildCodeHeadSwapper; the builder keeps the code as
        // saved.
        if (_isMain)
            playerParameter._partsCodeMain = ModLockedModules.BuildCodeHeadSwapper (_buildMachine._partsCode);
        else
            playerParameter._partsCodeSub = ModLockedModules.BuildCodeHeadSwapper (_buildMachine._partsCode);

        yield return null;

        _buildData._colorCode = loadSlot ("_color");

        if (_isMain)
            playerParameter._colorMain = _buildData._colorCode;
        else
            playerParameter._colorSub = _buildData._colorCode;

        Debug.Log ("ld: " + _buildData._colorCode);
        yield return null;

        string wepL = loadSlot ("_Lwep");

        // loadSlot returns string.Empty for a missing key, so an absent weapon leaves the
        // builder's and player's previous weapon code in place.
        if (wepL != string.Empty) {
            _buildWepL._partsCode = wepL;

            if (_isMain)
                playerParameter._wepLCodeMain = wepL;
            else
                playerParameter._wepLCodeSub = wepL;
        }

        yield return null;

        string wepR = loadSlot ("_Rwep");

        if (wepR != string.Empty) {
            _buildWepR._partsCode = wepR;

            if (_isMain)
                playerParameter._wepRCodeMain = wepR;
            else
                playerParameter._wepRCodeSub = wepR;
        }

        yield return null;

        if (_isMain)
            playerParameter._machineNameMain = loadSlot ("_name");
        else
            playerParameter._machineNameSub = loadSlot ("_name");
        
        // The switches are set only after every code is assigned, so each rebuild uses the full
        // loaded data.
        _buildMachine._rebuildSw = true;
        _buildWepL._rebuildSw = true;
        _buildWepR._rebuildSw = true;
        yield return null;

        commonVariables._alwaysRepaintMode = true;

        // Repaint mode stays on through this wait and 1.5 more seconds.
        while (!_buildMachine._isComplete || !_buildWepL._isComplete || !_buildWepR._isComplete) {
            yield return null;
        }

        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        // Releases the count taken above so other waiters can proceed.
        commonVariables._fleezeControl--;
        _running = false;
        playerParameter.saveLastPlayerMachine ();
    }
}
