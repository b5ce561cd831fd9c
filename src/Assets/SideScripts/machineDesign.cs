/*
 * Turns the assembled part hierarchy of a machine and its weapons into flat text codes, and moves
 * those codes between the builders, playerParameter and save storage. The code generators walk
 * each part tree depth-first, using a GameObject array as an explicit stack. They write one
 * segment per part, plus MVCD, MVPR and EDAL markers, and flag each visited part through
 * partsData._cgChk. Results go into a builder's _partsCode and are applied by setting _rebuildSw,
 * after which the coroutines poll _isComplete. Each coroutine here that raises
 * commonVariables._fleezeControl lowers it again at its end, and saveOrLoadMachine will not start
 * while that counter is above zero.
 */
using UnityEngine;
using System.Collections;

public partial class machineDesign : MonoBehaviour
{

    /// <summary>
    /// Copies the stored left and right weapon codes of the current main or sub machine into the
    /// two weapon builders. It then holds the freeze counter until both builders report complete.
    /// The first yield delays the copy by one frame after StartCoroutine.
    /// </summary>
    private IEnumerator forceLoadWeaponAndBuild()
    {
        yield return null;

        // commonVariables._asmCurrentBuildingIsMain picks the main or sub set of stored codes,
        // here and in every method below.
        if (commonVariables._asmCurrentBuildingIsMain)
        {
            this._buildWepL._partsCode = playerParameter._wepLCodeMain;
            this._buildWepR._partsCode = playerParameter._wepRCodeMain;
        }
        else
        {
            this._buildWepL._partsCode = playerParameter._wepLCodeSub;
            this._buildWepR._partsCode = playerParameter._wepRCodeSub;
        }
        // The counter is raised only after both codes are set. Both rebuild switches are set
        // before the wait, so the two weapons rebuild in parallel and the loop ends when the
        // slower one finishes.
        commonVariables._fleezeControl++;
        this._buildWepL._rebuildSw = true;
        this._buildWepR._rebuildSw = true;

        while (!this._buildWepL._isComplete || !this._buildWepR._isComplete)
        {
            yield return null;
        }
        commonVariables._fleezeControl--;
    }

    #region method

    /// <summary>
    /// Regenerates the machine's parts code from the live hierarchy, chain by chain over 38 root
    /// connectors, then appends the head segment. The finished string is stored in the machine
    /// builder and in playerParameter for the current main or sub slot. The builder is flagged to
    /// rebuild and _currentPlace becomes 2.
    /// </summary>
    private IEnumerator codeGenerateStack()
    {
        commonVariables._fleezeControl++;
        string markerNum1;
        int markerNum3;
        string Ret1 = string.Empty;
        // Explicit DFS stack: slot 0 holds the current root connector, slot 1 the part on it, and
        // higher slots the chain of parts being descended. Nesting must stay below 160 entries.
        GameObject[] stackPoint = new GameObject[160];
        int i2count = 0, i2countC = 0;
        int i3count = 0;

        // The previous code's last two characters are kept here so they can be appended again
        // after the new code is built.
        markerNum1 = this._buildMachine._partsCode.Substring(this._buildMachine._partsCode.Length - 2);

        // Index ranges map onto the connector arrays in order: 0-9 left leg, 10-19 right leg,
        // 20-23 left arm, 24-27 right arm, 28-37 body connectors 0-9.
        for (int i1 = 0; i1 < 38; i1++ ){
            if (i1 < 10) {
                stackPoint[0] = this._buildMachine._leftLegConnector[i1];
            }else if(i1 < 20){
                stackPoint[0] = this._buildMachine._rightLegConnector[i1 - 10];
            }else if(i1 < 24){
                stackPoint[0] = this._buildMachine._leftArmConnector[i1 - 20];
            }else if(i1 < 28){
                stackPoint[0] = this._buildMachine._rightArmConnector[i1 - 24];
            }else{
                stackPoint[0] = this._buildMachine._bodyConnector[i1 - 28];
            }
            // vSync stays off during generation so the many single-frame yields below are not tied
            // to display refresh; it is turned back on at the end.
            UnityEngine.QualitySettings.vSyncCount = 0;

            while (true)
            {
                int i2;
                bool chk = false;
                string markerNum4 = string.Empty;
                // At a fresh root connector only its first child carrying partsData is encoded,
                // with connector number 0 and depth 1. If no such child exists, the inner loop
                // ends and this connector adds only its EDAL marker.
                if (i3count == 0)
                {
                    for (i2 = 0; i2 < stackPoint[0].transform.childCount; i2++)
                    {
                        if (stackPoint[0].transform.GetChild(i2).GetComponent<partsData>() != null)
                        {
                            stackPoint[1] = stackPoint[0].transform.GetChild(i2).gameObject;
                            i3count++;
                            chk = true;
                            markerNum3 = 0;
                            markerNum4 = stackPoint[1].name;
                            Ret1 += this.codeGenerateSupporter(i3count, markerNum4, markerNum3, stackPoint[1].transform.localRotation.eulerAngles.z, stackPoint[1].gameObject);
                            break;
                        }
                    }
                    if(!chk)
                        break;

                    yield return null;
                }
                // First pass over the part on top of the stack: i2count counts every child part on
                // all its connectors, i2countC only those not yet flagged with _cgChk.
                i2count = 0;
                i2countC = 0;
                partsData markerNum5 = stackPoint[i3count].GetComponent<partsData>();
                for (int i6 = 0; i6 < markerNum5._connectors.Length; i6++)
                {
                    for (i2 = 0; i2 < markerNum5._connectors[i6].childCount; i2++)
                    {
                        if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>() != null)
                        {
                            i2count++;
                            if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>()._cgChk)
                                continue;
                            else
                                i2countC++;
                            // A frame is yielded for each unflagged child counted here and for
                            // children checked in the second pass, so generation spans many frames
                            // while the freeze counter is held.
                            yield return null;
                        }
                    }
                }
                // An MVPR written by the previous pop is removed again when this part still has
                // unvisited children, since the walk is about to descend rather than climb
                // further.
                if (i2countC > 0 && Ret1.Substring(Ret1.Length - 4) == "MVPR")
                {
                    Ret1 = Ret1.Substring(0, Ret1.Length - 4);
                }
                // Second pass descends into the first unflagged child only. Its segment gets the
                // parent's depth and the number parsed from the connector name after its first
                // character. Example: a child on a connector whose name ends in 12, under the part
                // at depth 2, is written with 2 and 12, and the stack depth becomes 3.
                bool added = false;
                for (int i6 = 0; i6 < markerNum5._connectors.Length && !added; i6++)
                {
                    for (i2 = 0; i2 < markerNum5._connectors[i6].childCount; i2++)
                    {
                        if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>() != null)
                        {
                            partsData u = markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>();
                            if (u._cgChk)
                            {
                            }
                            else
                            {
                                // MVCD comes before the first child taken from a part, detected by
                                // every child part still being unflagged.
                                if (i2countC == i2count)
                                {
                                    Ret1 += "MVCD";
                                }
                                markerNum3 = System.Int32.Parse(markerNum5._connectors[i6].name.Substring(1));
                                markerNum4 = u.name;
                                Ret1 += this.codeGenerateSupporter(i3count, markerNum4, markerNum3, u.transform.localRotation.eulerAngles.z, u.gameObject);
                                i3count++;
                                stackPoint[i3count] = markerNum5._connectors[i6].GetChild(i2).gameObject;
                                // Flagging the child keeps both passes from counting or taking it
                                // again when the walk returns to this parent.
                                u._cgChk = true;
                                added = true;
                                break;
                            }

                        }
                        yield return null;
                    }
                }
                // With no unflagged child left this part is finished: it is popped and MVPR is
                // appended. Once the pop brings the depth back to 0, this root chain is complete.
                if (i2countC == 0)
                {
                    i3count--;
                    Ret1 += "MVPR";
                }
                else if (i2count == 0)
                {
                    i3count--;
                }
                if (i3count == 0)
                    break;

                yield return null;
            }

            // Each of the 38 connectors, empty or not, ends with exactly one EDAL, and depth
            // resets for the next connector.
            Ret1 += "EDAL";
            i3count = 0;
        }

        yield return null;
        // The head segment is the selected head string from index 4 on, followed by the old code's
        // last two characters. When those are "AL", as when the old code ended with EDAL, "01" is
        // used instead.
        if (markerNum1 != "AL")
        {
            Ret1 += machineDesign._currentSelectHead.Substring(4) + markerNum1;
        }
        else
        {
            Ret1 += machineDesign._currentSelectHead.Substring(4) + "01";
        }
        yield return null;

        // Builder and playerParameter receive the same string before the freeze counter is
        // lowered, and _currentPlace and vSync are restored only after that.
        this._buildMachine._partsCode = Ret1;
        this._buildMachine._rebuildSw = true;
        if (commonVariables._asmCurrentBuildingIsMain)
            playerParameter._partsCodeMain = Ret1;
        else
            playerParameter._partsCodeSub = Ret1;

        commonVariables._fleezeControl--;
        commonVariables._currentPlace = 2;
        UnityEngine.QualitySettings.vSyncCount = 1;
        Debug.Log(Ret1);
        yield break;
    }

    /// <summary>
    /// Encodes the weapon part tree under _wepObj in the same way as codeGenerateStack, but from a
    /// single root. The root part gets no segment; only its descendants are written, followed by
    /// one EDAL. With buildMode the code goes only to the weapon edit builder. Otherwise it becomes
    /// the left or the right weapon code for the main or sub slot. _wepCodeGenerationIsFinished
    /// stays false from the start until the result is stored.
    /// </summary>
    private IEnumerator codeGenerateStackWep(bool buildMode)
    {
        this._wepCodeGenerationIsFinished = false;
        commonVariables._fleezeControl++;
        int markerNum3;
        string Ret1 = string.Empty;
        // Weapon trees are limited to 68 stack entries. Index 0 is the root part, the first child
        // of _wepObj's first child.
        GameObject[] stackPoint = new GameObject[68];
        int i2count = 0, i2countC = 0;
        int i3count = 0;

        stackPoint[0] = this._wepObj.transform.GetChild(0).transform.GetChild(0).gameObject;

        UnityEngine.QualitySettings.vSyncCount = 0;

        int i2;
        string markerNum4 = string.Empty;
        while (true)
        {
            i2count = 0;
            i2countC = 0;
            partsData markerNum5 = stackPoint[i3count].GetComponent<partsData>();
            for (int i6 = 0; i6 < markerNum5._connectors.Length; i6++)
            {
                for (i2 = 0; i2 < markerNum5._connectors[i6].childCount; i2++)
                {
                    if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>() != null)
                    {
                        i2count++;
                        if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>()._cgChk)
                            continue;
                        else
                            i2countC++;
                        yield return null;
                    }
                }
            }
            // Ret1 must hold at least 8 characters before its last four are compared, so short
            // codes are never trimmed.
            if (i2countC > 0 && Ret1.Length >= 8 && Ret1.Substring(Ret1.Length - 4) == "MVPR")
            {
                Ret1 = Ret1.Substring(0, Ret1.Length - 4);
            }
            bool added = false;
            for (int i6 = 0; i6 < markerNum5._connectors.Length && !added; i6++)
            {
                for (i2 = 0; i2 < markerNum5._connectors[i6].childCount; i2++)
                {
                    if (markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>() != null)
                    {
                        partsData u = markerNum5._connectors[i6].GetChild(i2).GetComponent<partsData>();
                        if (u._cgChk)
                        {
                        }
                        else
                        {
                            // No MVCD is written for the root's own children, because i3count is 0
                            // only while the root is on top.
                            if (i2countC == i2count && i3count > 0)
                            {
                                Ret1 += "MVCD";
                            }
                            markerNum3 = System.Int32.Parse(markerNum5._connectors[i6].name.Substring(1));
                            markerNum4 = u.name;
                            Ret1 += this.codeGenerateSupporterWep(i3count, markerNum4, markerNum3, u.transform.localRotation.eulerAngles.z, u.gameObject);
                            i3count++;
                            stackPoint[i3count] = markerNum5._connectors[i6].GetChild(i2).gameObject;
                            u._cgChk = true;
                            added = true;
                            break;
                        }

                    }
                    yield return null;
                }
            }
            // The loop ends only when the root is on top and has no unflagged child. Example: a
            // root with one childless child A writes A's segment, then MVPR when A is popped, then
            // breaks on the next pass, giving A's segment, MVPR, EDAL.
            if (i3count != 0 || i2countC != 0)
            {
                if (i2countC == 0)
                {
                    i3count--;
                    Ret1 += "MVPR";
                }
                else if (i2count == 0)
                {
                    i3count--;
                }
                yield return null;
            }
            else
            {
                break;
            }
        }

        Ret1 += "EDAL";
        i3count = 0;
        yield return null;
        if (buildMode)
        {
            this._buildWepEdit._partsCode = Ret1;
        }
        else
        {

            // _currentPlace 4 selects the left weapon; any other value stores the right weapon.
            if (commonVariables._currentPlace == 4)
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                    playerParameter._wepLCodeMain = Ret1;
                else
                    playerParameter._wepLCodeSub = Ret1;
                this._buildWepL._partsCode = Ret1;
            }
            else
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                    playerParameter._wepRCodeMain = Ret1;
                else
                    playerParameter._wepRCodeSub = Ret1;
                this._buildWepR._partsCode = Ret1;
            }
            // All three builders are flagged to rebuild, not only the weapon whose code changed.
            this._buildWepL._rebuildSw = true;
            this._buildWepR._rebuildSw = true;
            this._buildMachine._rebuildSw = true;

            commonVariables._currentPlace = 2;
        }
        this._wepCodeGenerationIsFinished = true;
        commonVariables._fleezeControl--;
        UnityEngine.QualitySettings.vSyncCount = 1;
        yield break;
    }

    //test command is here

    [ContextMenu("testCodeWep")]
    private void testCodeForWeapon(){
        // Runs the test worker in weapon mode, so its result is stored as a left or right weapon
        // code.
        StartCoroutine(testCodeGeneWorker(false));
    }

    [ContextMenu("testCode")]
    private void testCodeForBuild()
    {
        // Runs the test worker with buildMode true, so its result reaches only the weapon edit
        // builder.
        StartCoroutine(testCodeGeneWorker(true));
    }

    /// <summary>
    /// Holds the freeze counter and clears _wepCodeGenerationIsFinished while it builds a code
    /// ending in EDAL. It then routes that code exactly as codeGenerateStackWep does for the same
    /// buildMode.
    /// </summary>
    private IEnumerator testCodeGeneWorker(bool buildMode){
        this._wepCodeGenerationIsFinished = false;
        commonVariables._fleezeControl++;
        string partsSet1;
        string code = string.Empty;
        GameObject[] stackPoint = new GameObject[68];
        int i3count = 0;

        stackPoint[0] = this._wepObj.transform.GetChild(0).transform.GetChild(0).gameObject;

        int count = 0;
        int imaxcount = 0;
        int child = 0;
        int childC = 0;
        partsData markerInfo;
        int blankConnCount = 0;
        int blankConnCount2 = 0;

        for(int i = 0; i < imaxcount; i++){
            stackPoint[count + 1] = stackPoint[i].transform.GetChild(0).gameObject;

            blankConnCount = 0;
            blankConnCount2 = 0;
            markerInfo = stackPoint[i].GetComponent<partsData>();
            for(childC = 0; childC < markerInfo._connectors.Length; childC++){
                for(child = 0; child < markerInfo._connectors[childC].childCount; child++){
                    if(markerInfo._connectors[childC].GetChild(child).GetComponent<partsData>() != null){
                        blankConnCount++;
                        if(!markerInfo._connectors[childC].GetChild(child).GetComponent<partsData>()._cgChk)
                            blankConnCount2++;
                        else
                            continue;
                        imaxcount++;
                        code += this.codeGenerateSupporterWep(i, stackPoint[count + 1].transform.name,int.Parse(markerInfo._connectors[childC].name.Substring(1)), stackPoint[count + 1].transform.localRotation.eulerAngles.z , stackPoint[count + 1].gameObject);
                    }
                }
            }
            if (blankConnCount2 > 0 && code.Length >= 8 && code.Substring(code.Length - 4) == "MVPR")
            {
                code = code.Substring(0, code.Length - 4);
            }
            for(childC = 0; childC < markerInfo._connectors.Length; childC++){
                for(child = 0; child < markerInfo._connectors[childC].childCount; child++){
                    if(markerInfo._connectors[childC].GetChild(child).GetComponent<partsData>() != null){
                        partsData currentInfo = markerInfo._connectors[childC].GetChild(child).GetComponent<partsData>();
                        if(!currentInfo._cgChk){
                            if(blankConnCount2 == blankConnCount && count > 0){
                                code += "MVCD";
                            }
                                code += this.codeGenerateSupporterWep(count, 
                                    currentInfo.name, 
                                    int.Parse(markerInfo._connectors[childC].name.Substring(1)), 
                                    currentInfo.transform.localRotation.eulerAngles.z , 
                                    currentInfo.gameObject);
                            count++;
                            stackPoint[count] = markerInfo._connectors[childC].GetChild(child).gameObject;
                            currentInfo._cgChk = true;
                            break;
                        }
                    }
                }
            }
            if(count != 0 || blankConnCount != 0){
                if(blankConnCount2 == 0){
                    count--;
                    code += "MVPR";
                }else if(blankConnCount == 0){
                    count--;
                }
                yield return null;
            }else{
                break;
            }
        }
        code += "EDAL";
        count = 0;
        yield return null;

        if (buildMode)
        {
            this._buildWepEdit._partsCode = code;
        }
        else
        {
            if (commonVariables._currentPlace == 4)
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                {
                    playerParameter._wepLCodeMain = code;
                }
                else
                {
                    playerParameter._wepLCodeSub = code;
                }
                this._buildWepL._partsCode = code;
            }
            else
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                {
                    playerParameter._wepRCodeMain = code;
                }
                else
                {
                    playerParameter._wepRCodeSub = code;
                }
                this._buildWepR._partsCode = code;
            }
            this._buildWepL._rebuildSw = true;
            this._buildWepR._rebuildSw = true;
            this._buildMachine._rebuildSw = true;
            commonVariables._currentPlace = 2;
        }
        this._wepCodeGenerationIsFinished = true;
        commonVariables._fleezeControl--;
        UnityEngine.QualitySettings.vSyncCount = 1;
        yield break;
    }

    /// <summary>
    /// Rebuilds the machine body and refreshes the shown machine name. The freeze counter is held
    /// until the builder reports complete and a further 1.5 seconds have passed.
    /// </summary>
    private IEnumerator rebuildMachines()
    {
        commonVariables._fleezeControl++;
        this._buildMachine._rebuildSw = true;
        this._buildUI.refreshMachineName();
        // One frame and half a second pass before _isComplete is polled, so polling never starts
        // in the same frame that _rebuildSw was set.
        yield return null;
        yield return new WaitForSeconds(0.5f);
        // Repaint mode stays on from here through the completion wait and the 1.5-second tail.
        commonVariables._alwaysRepaintMode = true;

        while (!this._buildMachine._isComplete)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;    
        commonVariables._fleezeControl--;

    }

    /// <summary>
    /// Same pattern for the weapon edit builder, without repaint mode and with half a second on
    /// each side of the completion wait.
    /// </summary>
    private IEnumerator rebuildWepEdit()
    {
        commonVariables._fleezeControl++;
        this._buildWepEdit._rebuildSw = true;
        yield return null;
        yield return new WaitForSeconds(0.5f);

        while (!this._buildWepEdit._isComplete)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        commonVariables._fleezeControl--;

    }

    /// <summary>
    /// Saves the current machine, colour, both weapon codes and name into a slot with a screenshot,
    /// or loads them back and rebuilds. Either way it waits for all three builders and then records
    /// the last player machine. The deprecated flag switches storage from SaveData keyed by
    /// _currentSelectedSaveSlot to ModSaveData keyed by _customDataSlot.
    /// </summary>
    private IEnumerator saveOrLoadMachine(bool _isLoad)
    {
        // The early exit avoids overlapping any other coroutine here that holds the freeze
        // counter; in that case nothing is saved or loaded.
        if (commonVariables._fleezeControl > 0)
        {
            yield break;
        }
        commonVariables._fleezeControl++;
        yield return new WaitForSeconds(0.2f);

        if (!_isLoad)
        {
            // UI is hidden and the saving flags are set one end of frame before the screenshot, so
            // the captured frame lacks that UI.
            this._vanishUI.SetActive(false);
            commonVariables._isSaving = true;
            this._captureRunning = true;
            yield return new WaitForEndOfFrame();
            yield return null;

            if (commonVariables.deprecated)
            {
                ModSaveData.CheckCustomMachineDir();
                // CaptureScreenshot writes at the end of a frame, so two end-of-frame waits and
                // half a second pass before the UI is shown again.
                Application.CaptureScreenshot(ModSaveData._customMachinePath + "CustomMachine.png");
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForSeconds(0.5f);
                this._captureRunning = false;
                this._vanishUI.SetActive(true);
                commonVariables._isSaving = false;
                yield return null;
                // Keys are "slot_" plus the slot plus _machine, _color, _Lwep, _Rwep and _name.
                // The name comes from the main or sub machine name.
                ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_machine", this._buildMachine._partsCode);
                yield return null;
                ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_color", this._buildData._colorCode);
                yield return null;
                ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Lwep", this._buildWepL._partsCode);
                yield return null;
                ModSaveData.SetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Rwep", this._buildWepR._partsCode);
                yield return null;
                string nameKey = "slot_" + ModSaveData._customDataSlot + "_name";
                if (commonVariables._asmCurrentBuildingIsMain)
                    ModSaveData.SetStringCustomMachine(nameKey, playerParameter._machineNameMain);
                else
                    ModSaveData.SetStringCustomMachine(nameKey, playerParameter._machineNameSub);
                yield return null;
            }
            else
            {
                // The non-deprecated screenshot goes to slot<N>.png under the save folder of
                // persistentDataPath, using the same slot number as the keys.
                Application.CaptureScreenshot(Application.persistentDataPath + "/save/slot" + commonVariables._currentSelectedSaveSlot + ".png");
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForSeconds(0.5f);
                this._captureRunning = false;
                this._vanishUI.SetActive(true);
                commonVariables._isSaving = false;
                yield return null;
                SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_machine", this._buildMachine._partsCode);
                yield return null;
                SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_color", this._buildData._colorCode);
                yield return null;
                SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep", this._buildWepL._partsCode);
                yield return null;
                SaveData.SetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep", this._buildWepR._partsCode);
                yield return null;
                string nameKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
                if (commonVariables._asmCurrentBuildingIsMain)
                    SaveData.SetString(nameKey, playerParameter._machineNameMain);
                else
                    SaveData.SetString(nameKey, playerParameter._machineNameSub);
                yield return null;
            }

            // ModSaveData is flushed only in deprecated mode, while SaveData.Save runs in both.
            // The thumbnail button reloads one end of frame later.
            if (commonVariables.deprecated)
            {
                ModSaveData.SaveCustomMachine();
            }
            SaveData.Save();
            yield return new WaitForEndOfFrame();
            commonVariables._sumbBtn.reloadSumb();
        }
        else
        {
            // Each loaded value is also copied into playerParameter for the current main or sub
            // slot, so builder and parameters match.
            this._buildUI.animationCheckNone();
            yield return null;

            // machineKey uses the save slot, but the deprecated branch reads by _customDataSlot
            // instead; the same holds for colorKey and nameKey.
            string machineKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_machine";
            // The stored machine code passes through ModPartManagment.remove before it reaches the
            // builder; string.Empty is the default read value.
            if (commonVariables.deprecated)
                this._buildMachine._partsCode = ModPartManagment.remove(ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_machine", string.Empty));
            else
                this._buildMachine._partsCode = ModPartManagment.remove(SaveData.GetString(machineKey, string.Empty));
            if (commonVariables._asmCurrentBuildingIsMain)
                playerParameter._partsCodeMain = this._buildMachine._partsCode;
            else
                playerParameter._partsCodeSub = this._buildMachine._partsCode;
            yield return null;

            string colorKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_color";
            if (commonVariables.deprecated)
                this._buildData._colorCode = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_color", string.Empty);
            else
                this._buildData._colorCode = SaveData.GetString(colorKey, string.Empty);
            if (commonVariables._asmCurrentBuildingIsMain)
                playerParameter._colorMain = this._buildData._colorCode;
            else
                playerParameter._colorSub = this._buildData._colorCode;
            Debug.Log("ld: " + this._buildData._colorCode);
            yield return null;

            string wepL = string.Empty;
            if (commonVariables.deprecated)
                wepL = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Lwep", string.Empty);
            else
                wepL = SaveData.GetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Lwep", string.Empty);
            // An empty stored weapon code leaves the current weapon code in the builder and
            // playerParameter unchanged.
            if (wepL != string.Empty)
            {
                this._buildWepL._partsCode = wepL;
                if (commonVariables._asmCurrentBuildingIsMain)
                    playerParameter._wepLCodeMain = wepL;
                else
                    playerParameter._wepLCodeSub = wepL;
            }
            yield return null;

            string wepR = string.Empty;
            if (commonVariables.deprecated)
                wepR = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_Rwep", string.Empty);
            else
                wepR = SaveData.GetString("slot_" + commonVariables._currentSelectedSaveSlot + "_Rwep", string.Empty);
            if (wepR != string.Empty)
            {
                this._buildWepR._partsCode = wepR;
                if (commonVariables._asmCurrentBuildingIsMain)
                    playerParameter._wepRCodeMain = wepR;
                else
                    playerParameter._wepRCodeSub = wepR;
            }
            yield return null;

            string nameKey = "slot_" + commonVariables._currentSelectedSaveSlot + "_name";
            if (commonVariables.deprecated)
            {
                if (commonVariables._asmCurrentBuildingIsMain)
                    playerParameter._machineNameMain = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name", string.Empty);
                else
                    playerParameter._machineNameSub = ModSaveData.GetStringCustomMachine("slot_" + ModSaveData._customDataSlot + "_name", string.Empty);
            }
            else if (commonVariables._asmCurrentBuildingIsMain)
            {
                playerParameter._machineNameMain = SaveData.GetString(nameKey, string.Empty);
            }
            else
            {
                playerParameter._machineNameSub = SaveData.GetString(nameKey, string.Empty);
            }
            // All three builders rebuild together; the shared wait below covers them.
            this._buildMachine._rebuildSw = true;
            this._buildWepL._rebuildSw = true;
            this._buildWepR._rebuildSw = true;
            this._buildUI.refreshMachineName();
        }

        yield return null;
        // Save and load join here. Repaint stays on while any builder is incomplete and for 1.5
        // seconds after.
        commonVariables._alwaysRepaintMode = true;

        while (!this._buildMachine._isComplete || !this._buildWepL._isComplete || !this._buildWepR._isComplete)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode = false;
        commonVariables._fleezeControl--;
        // saveLastPlayerMachine runs only after the freeze counter drops, on both the save and the
        // load path.
        playerParameter.saveLastPlayerMachine();
    }

    #endregion
}
