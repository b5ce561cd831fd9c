/*
 * Drives the machine builder screen's animated panels: it slides and fades the status-detail
 * windows in or out, swaps the machine being edited between the main and sub loadouts held in
 * playerParameter, and grows rows of stat bars over 30 frames. Each routine returns an
 * IEnumerator, so it does its work only when run as a Unity coroutine. The bar routines turn each
 * stat into a target pixel width by dividing base plus added value by a fixed reference and
 * scaling by 220, then add a thirtieth of that target every frame while capping the shown width at
 * 500. The main/sub switch coordinates with other code through commonVariables counters and flags,
 * and machineBuildingData carries initial code strings for both loadouts.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
public partial class machineBuilderUI : MonoBehaviour {
    /// <summary>
    /// When sw is true the detail windows are hidden by reversing all five tweens in one frame;
    /// when false they are shown, with the two alpha tweens starting 0.3 seconds after the position
    /// tweens. _isCurrentlyShowStatusDetail is raised for the run, so in the show path it stays
    /// true across that delay, while in the hide path it is cleared before the first yield.
    /// </summary>
    IEnumerator statusDel(bool sw) {
        _isCurrentlyShowStatusDetail=true;
        if (sw == true) {
            _showStatusDetail=false;
            _topColumn.PlayReverse();
            _machineStatusWindow01pos.PlayReverse();
            _machineStatusWindow02alpha.PlayReverse();
            _weaponStatusWindow01pos.PlayReverse();
            _weaponStatusWindow02alpha.PlayReverse();
        } else {
            _showStatusDetail=true;
            _topColumn.PlayForward();
            _machineStatusWindow01pos.PlayForward();
            _weaponStatusWindow01pos.PlayForward();
            // The position tweens get a head start, so the windows move before they fade in.
            yield return new WaitForSeconds(0.3f);
            _machineStatusWindow02alpha.PlayForward();
            _weaponStatusWindow02alpha.PlayForward();
        }
        _isCurrentlyShowStatusDetail=false;
        yield return null;
        yield break;
    }
    /// <summary>
    /// Holds one count on commonVariables._fleezeControl for its whole run and waits a frame before
    /// flipping _asmCurrentBuildingIsMain. It then copies that loadout's body, left and right
    /// weapon codes and color code into _machineDesign and shows the matching icon: index 0 for
    /// main, index 1 for sub.
    /// </summary>
    IEnumerator switchMainSubMachine() {
        commonVariables._fleezeControl++;
        yield return null;
        commonVariables._asmCurrentBuildingIsMain=!commonVariables._asmCurrentBuildingIsMain;
        if(commonVariables._asmCurrentBuildingIsMain){
            _machineDesign._buildMachine._partsCode=playerParameter._partsCodeMain;
            _machineDesign._buildWepL._partsCode=playerParameter._wepLCodeMain;
            _machineDesign._buildWepR._partsCode=playerParameter._wepRCodeMain;
            _machineDesign._buildData._colorCode=playerParameter._colorMain;
            _mainSubIcons[0].SetActive(true);
            _mainSubIcons[1].SetActive(false);
        }else{
            _machineDesign._buildMachine._partsCode=playerParameter._partsCodeSub;
            _machineDesign._buildWepL._partsCode=playerParameter._wepLCodeSub;
            _machineDesign._buildWepR._partsCode=playerParameter._wepRCodeSub;
            _machineDesign._buildData._colorCode=playerParameter._colorSub;
            _mainSubIcons[1].SetActive(true);
            _mainSubIcons[0].SetActive(false);
        }
        // All three build objects are flagged, so body and both weapons are rebuilt from the codes
        // just copied.
        _machineDesign._buildMachine._rebuildSw=true;
        _machineDesign._buildWepL._rebuildSw=true;
        _machineDesign._buildWepR._rebuildSw=true;
        refreshMachineName();
        yield return new WaitForSeconds(0.5f);
        commonVariables._alwaysRepaintMode=true;
        // Waits until the counter is exactly 1, meaning only this routine's own increment is still
        // held; while any other holder keeps its count, the loop keeps yielding and repaint mode
        // stays on.
        while(commonVariables._fleezeControl!=1){
            yield return null;
        }
        // Repaint mode stays on for 1.5 more seconds before it is cleared and this routine's count
        // is released.
        yield return new WaitForSeconds(1.5f);
        commonVariables._alwaysRepaintMode=false;
        commonVariables._fleezeControl--;
    }
    /// <summary>
    /// Fills the 21 entries of _machineStatusBars in a fixed order. Example: health plus added
    /// health of 10000 gives 10000/20000*220 = 110 px, reached after 30 frames of about 3.67 px
    /// each.
    /// </summary>
    IEnumerator MakeBars() {
        float[] datarate = new float[21];
        datarate[0]=(((playerParameter._maxHealth+playerParameter._addMaxHealth)/20000f)*220);
        datarate[1]=((playerParameter._currentWeight+playerParameter._addCurrentWeight+playerParameter._wWeightL+playerParameter._wWeightR)/10875)*220;
        datarate[2]=((playerParameter._maxSpeed+playerParameter._addMaxSpeed)/180)*220;
        datarate[3]=((playerParameter._acceleration+playerParameter._addAcceleration)/85)*220;
        datarate[4]=((playerParameter._cornerring+playerParameter._addCornerring)/1.05f)*220;
        datarate[5]=((playerParameter._maxEnergy+playerParameter._addMaxEnergy)/440)*220;
        datarate[6]=((playerParameter._energyRecharge+playerParameter._addEnergyRecharge)/121)*220;
        datarate[7]=((playerParameter._boostAccel+playerParameter._addBoostAccel)/165)*220;
        datarate[8]=((playerParameter._boostConsume+playerParameter._addBoostConsume)/272)*220;
        datarate[9]=((playerParameter._wWeightL+playerParameter._wWeightR)/3300)*220;
        // Lock-on range above config._maxLockrange is clamped to that maximum before scaling.
        if((playerParameter._lockonRange+playerParameter._addLockonRange)>config._maxLockrange){
            datarate[10]=((config._maxLockrange)/350)*220;
        }else{
            datarate[10]=((playerParameter._lockonRange+playerParameter._addLockonRange)/350)*220;
        }
        // Processing speed is inverted, so a higher value gives a shorter bar: a sum of 50 gives
        // 100/50 = 2, so 440 px here, and 750/50 = 15, so 15/7.7*220 ≈ 428.6 px for entry 14.
        float dvr=100/(playerParameter._processingSpeed+playerParameter._addProcessingSpeed);
        datarate[11]=(dvr/1)*220;
        datarate[12]=((playerParameter._sideBoostAccel+playerParameter._addSideBoostAccel)/215)*220;
        datarate[13]=((playerParameter._sideBoostConsume+playerParameter._addSideBoostConsume)/84)*220;
        float dvv=750/(playerParameter._processingSpeed+playerParameter._addProcessingSpeed);
        datarate[14]=(dvv/7.7f)*220;
        datarate[15]=((playerParameter._absorbEnergy+playerParameter._addAbsorbEnergy)/10)*220;
        datarate[16]=((playerParameter._thrust+playerParameter._addThrust)/320)*220;
        datarate[17]=((playerParameter._corneringForce+playerParameter._addCorneringForce)/550)*220;
        datarate[18]=((playerParameter._boostForce+playerParameter._addBoostForce)/840)*220;
        datarate[19]=((playerParameter._sideBoostForce+playerParameter._addSideBoostForce)/420)*220;
        datarate[20]=((playerParameter._defaultGenerator+playerParameter._addDefaultGenerator)/96)*220;
        float[] ddvr=new float[21];
        // Each bar grows by one thirtieth of its target per frame.
        for (int po = 0; po < 21; po++) {
            ddvr[po]=datarate[po]/30;
        }
        float[] throughput=new float[21];
        // Thirty frames bring throughput up to the full target; throughput itself is not capped,
        // only the width written to the bar is held at 500.
        for (int i=0; i<30; ) {
            for (int mc = 0; mc < 21; mc++) {
                throughput[mc]+=ddvr[mc];
                _machineStatusBars[mc].width=Mathf.RoundToInt(throughput[mc]);
                if(_machineStatusBars[mc].width>500){
                    _machineStatusBars[mc].width=500;
                    _machineStatusBars[mc].color=new Color(1,1,1,1);
                }else{
                    _machineStatusBars[mc].color=new Color(1,1,1,1);
                }
            }
            yield return null;
            i++;
        }
        yield break;
    }
    /// <summary>
    /// Animates the same 21 bars as MakeBars but with a different row layout, and each differing
    /// row is taken from a different source.
    /// </summary>
    IEnumerator MakeBarsExtended() {
        float[] datarate = new float[21];
        datarate[0]=(((playerParameter._maxHealth+playerParameter._addMaxHealth)/20000f)*220);
        datarate[1]=((playerParameter._currentWeight+playerParameter._addCurrentWeight+playerParameter._wWeightL+playerParameter._wWeightR)/10875)*220;
        // Gear count scales by 50 px per gear, so a _maxGear of 4 gives 200 px.
        datarate[2]=ModPlayerParameter._maxGear*50f;
        datarate[3]=((playerParameter._maxSpeed+playerParameter._addMaxSpeed)/180)*220;
        datarate[4]=((playerParameter._acceleration+playerParameter._addAcceleration)/85)*220;
        datarate[5]=((playerParameter._cornerring+playerParameter._addCornerring)/1.05f)*220;
        datarate[6]=((playerParameter._maxEnergy+playerParameter._addMaxEnergy)/440)*220;
        datarate[7]=((playerParameter._energyRecharge+playerParameter._addEnergyRecharge)/121)*220;
        datarate[8]=((playerParameter._boostAccel+playerParameter._addBoostAccel)/165)*220;
        // Row 9 is the mean of the scaled boost-consume and boost-force values; for example 110 px
        // and 55 px give 82.5 px.
        datarate[9]=(((playerParameter._boostConsume+playerParameter._addBoostConsume)/272)*220+((playerParameter._boostForce+playerParameter._addBoostForce)/840)*220)/2;
        // With any _JKRmodCount the assist row is fixed at 350 px; otherwise it is the assist
        // fraction of 500, so 30 of 60 gives 250 px and a full assist reaches the cap.
        if(ModPlayerParameter._JKRmodCount>0){
            datarate[10]=350;
        }else{
            datarate[10]=(_machineDesign._assistData/_machineDesign._assistDataMax)*500;
        }
        datarate[11]=((playerParameter._wWeightL+playerParameter._wWeightR)/3300)*220;
        if((playerParameter._lockonRange+playerParameter._addLockonRange)>config._maxLockrange){
            datarate[12]=((config._maxLockrange)/350)*220;
        }else{
            datarate[12]=((playerParameter._lockonRange+playerParameter._addLockonRange)/350)*220;
        }
        float dvr=100/(playerParameter._processingSpeed+playerParameter._addProcessingSpeed);
        datarate[13]=(dvr/1)*220;
        datarate[14]=((playerParameter._sideBoostAccel+playerParameter._addSideBoostAccel)/215)*220;
        // Row 15 averages scaled side-boost consumption and side-boost force in the same way as
        // row 9.
        datarate[15]=(((playerParameter._sideBoostConsume+playerParameter._addSideBoostConsume)/84)*220+((playerParameter._sideBoostForce+playerParameter._addSideBoostForce)/420)*220)/2;
        // Row 16 is a fixed 100 px regardless of stats.
        datarate[16]=100;
        float dvv=750/(playerParameter._processingSpeed+playerParameter._addProcessingSpeed);
        datarate[17]=(dvv/7.7f)*220;
        datarate[18]=((playerParameter._thrust+playerParameter._addThrust)/320)*220;
        datarate[19]=((playerParameter._corneringForce+playerParameter._addCorneringForce)/550)*220;
        datarate[20]=((playerParameter._defaultGenerator+playerParameter._addDefaultGenerator)/96)*220;
        float[] ddvr=new float[21];
        for (int po = 0; po < 21; po++) {
            ddvr[po]=datarate[po]/30;
        }
        float[] throughput=new float[21];
        for (int i=0; i<30; ) {
            for (int mc = 0; mc < 21; mc++) {
                throughput[mc]+=ddvr[mc];
                _machineStatusBars[mc].width=Mathf.RoundToInt(throughput[mc]);
                if(_machineStatusBars[mc].width>500){
                    _machineStatusBars[mc].width=500;
                    _machineStatusBars[mc].color=new Color(1,1,1,1);
                }else{
                    _machineStatusBars[mc].color=new Color(1,1,1,1);
                }
            }
            yield return null;
            i++;
        }
        yield break;
    }
    /// <summary>
    /// Grows the 21 entries of _weaponStatusBars with the same 30-frame animation as the machine
    /// bars, from the current weapon's stats.
    /// </summary>
    IEnumerator MakeWeaponBars() {
        float[] datarate = new float[21];
        // When _currentPlace is 4 the weight row uses _wWeightL against a 2200 reference; any
        // other place uses _wWeightR against 1500, with _wAddWeight added in both cases.
        if(commonVariables._currentPlace==4){
            datarate[0]=((playerParameter._wWeightL+playerParameter._wAddWeight)/2200)*220;
        }else{
            datarate[0]=((playerParameter._wWeightR+playerParameter._wAddWeight)/1500)*220;
        }
        datarate[1]=((playerParameter._wShield+playerParameter._wAddShield)/2000)*220;
        datarate[2]=((playerParameter._wPow+playerParameter._wAddPow)/2000)*220;
        datarate[3]=((playerParameter._wSpd+playerParameter._wAddSpd)/320)*220;
        datarate[4]=((playerParameter._wRecharge+playerParameter._wAddRecharge)/2)*220;
        datarate[5]=((playerParameter._wCooling+playerParameter._wAddCooling)/2)*220;
        datarate[6]=((playerParameter._wCapacity+playerParameter._wAddCapacity)/400)*220;
        // Rows 7 and 8 target zero, so their bars stay at width 0.
        datarate[7]=0; 
        datarate[8]=0; 
        // Base time and base bullet weight are scaled by one plus their coefficients, while bullet
        // size uses half its coefficient: a coefficient sum of 2 and a base size of 0.75 give
        // 0.75*2 = 1.5, so 220 px.
        float dvr=(playerParameter._wBaseTime*(playerParameter._wTimeCoe+playerParameter._wAddTimeCoe+1));
        datarate[9]=(dvr/3)*220;
        float dvv=(playerParameter._wBaseBulletSize*((playerParameter._wPowCoe+playerParameter._wAddPowCoe)*0.5f+1));
        datarate[10]=(dvv/1.5f)*220;
        float dvb=playerParameter._wBaseBulletWeight*(playerParameter._wWeightCoe+playerParameter._wAddWeightCoe+1);
        datarate[11]=(dvb/30)*220;
        // Row 12 multiplies speed by bullet weight before scaling against 4000.
        float dvn=(playerParameter._wSpd+playerParameter._wAddSpd)*(playerParameter._wBulletWeight+playerParameter._wAddBulletWeight);
        datarate[12]=(dvn/4000)*220;
        datarate[13]=((playerParameter._wGeneration+playerParameter._wAddGeneration)/300)*220;
        datarate[14]=((playerParameter._wBaseCooling+playerParameter._wAddBaseCooling)/300)*220;
        datarate[15]=((playerParameter._wUsage+playerParameter._wAddUsage)/120)*220;
        datarate[16]=((playerParameter._wHeat+playerParameter._wAddHeat)/120)*220;
        datarate[17]=((playerParameter._wFireUsage+playerParameter._wAddFireUsage)/200)*220;
        datarate[18]=((playerParameter._wFireHeat+playerParameter._wAddFireHeat)/200)*220;
        // Row 19 divides power by the larger of cooling and recharge, so whichever is higher sets
        // it; dvc is then reused for row 20, which divides by cooling alone.
        float dvc=(((playerParameter._wPow+playerParameter._wAddPow)/(Mathf.Max(playerParameter._wCooling+playerParameter._wAddCooling,playerParameter._wRecharge+playerParameter._wAddRecharge))));
        datarate[19]=(dvc/2000)*220;
        dvc=(((playerParameter._wPow+playerParameter._wAddPow)/(playerParameter._wCooling+playerParameter._wAddCooling)));
        datarate[20]=(dvc/2000)*220;
        float[] ddvr=new float[21];
        for (int pc = 0; pc < 21; pc++) {
            ddvr[pc]=datarate[pc]/30;
        }
        float[] throughput=new float[21];
        for (int i=0; i<30; ) {
            for (int oc = 0; oc < 21; oc++) {
                throughput[oc]+=ddvr[oc];
                _weaponStatusBars[oc].width=Mathf.RoundToInt(throughput[oc]);
                if(_weaponStatusBars[oc].width>500){
                    _weaponStatusBars[oc].width=500;
                    _weaponStatusBars[oc].color=new Color(1,1,1,1);
                }else{
                    _weaponStatusBars[oc].color=new Color(1,1,1,1);
                }
            }
            yield return null;
            i++;
        }
        yield break;
    }
}
/// <summary>
/// Serialized holder of loadout code strings: body, right weapon and left weapon codes for a main
/// and a sub set, plus a color string for each. The initializers are only starting values that
/// Unity serialization can replace; the main and sub initial part and weapon strings are identical,
/// and the two color strings differ only in their first character.
/// </summary>
public class machineBuildingData : MonoBehaviour {
    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    public string _colorCode;
    public string _partsCodeMain="T1800301MVPREDALT2250102MVPREDALT1350102MVPREDALEDALEDALA1200203MVPREDALEDALT0600204MVPREDALEDALT3300601MVPREDALT1800301MVPREDALT1350102MVPREDALT2250102MVPREDALEDALEDALA2400203MVPREDALEDALT1200204MVPREDALEDALT0300601MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA2700201MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA0900201MVPREDALEDALEDALEDALS0000201MVPREDALS0000201MVPREDALS0000401MVPREDALS0000401MVPREDALEDALT0000602MVCDC1LDJ0900801MVCDC1LDA2850204C2LDT1950402MVPRC2LDJ2700801MVCDC1LDT1650402C2LDA0750205MVPRMVPRMVPREDALJ0001401MVCDC1LDB00002031000C2LDA0000202C3LDM0000401080B3070MVCDC1LDB18002010000MVPRC4LDM0000401080B3070MVCDC1LDB18002010000MVPRC5LDM0000401080B3070MVCDC1LDB18002010000MVPRMVPRMVPREDAL";
    public string _partsCodeSub="T1800301MVPREDALT2250102MVPREDALT1350102MVPREDALEDALEDALA1200203MVPREDALEDALT0600204MVPREDALEDALT3300601MVPREDALT1800301MVPREDALT1350102MVPREDALT2250102MVPREDALEDALEDALA2400203MVPREDALEDALT1200204MVPREDALEDALT0300601MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA2700201MVPREDALB09003010000MVPREDALT0900101MVPREDALEDALA0900201MVPREDALEDALEDALEDALS0000201MVPREDALS0000201MVPREDALS0000401MVPREDALS0000401MVPREDALEDALT0000602MVCDC1LDJ0900801MVCDC1LDA2850204C2LDT1950402MVPRC2LDJ2700801MVCDC1LDT1650402C2LDA0750205MVPRMVPRMVPREDALJ0001401MVCDC1LDB00002031000C2LDA0000202C3LDM0000401080B3070MVCDC1LDB18002010000MVPRC4LDM0000401080B3070MVCDC1LDB18002010000MVPRC5LDM0000401080B3070MVCDC1LDB18002010000MVPRMVPRMVPREDAL";
    public string _wepRCodeMain="C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public string _wepLCodeMain="C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public string _wepRCodeSub="C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public string _wepLCodeSub="C3LDE0000101MVCDC1LDA0000101C2LDA0000101C3LDA0000201C4LDF0000101MVPRC4LDG0000101MVCDC2LDS0000101C3LDG0000501C4LDA3000102C5LDA0600103MVPRMVPREDAL";
    public string _colorMain="100100100080080080040040040100085030020075100";
    public string _colorSub="000100100080080080040040040100085030020075100";
}
