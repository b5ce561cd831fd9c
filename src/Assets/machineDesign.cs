/*
 * Buttons call these handlers to edit settings of the selected part (_targetPac), the boost trail
 * or the assist key count, and each handler refreshes its label. Start and action values move by a
 * step chosen from the held modifier key. They are then clamped to a range picked from
 * commonVariables._currentPlace and the part name's prefix. The start value also scrubs the
 * animator's "angle" state to the matching point. openBoostConfig and openAssistConfig place a
 * config window beside the part and hide the other two; pc2bstLeft/Right and pcaLeft/Right then
 * rely on the _pc2pd and _astSys those methods stored.
 */
using UnityEngine;

public partial class machineDesign : MonoBehaviour {

	/// <summary>
	/// The step comes from the first held key in this order: Left Control 5, Left Shift 30, Left
	/// Alt 1, otherwise 10, so Control wins when several are held.
	/// </summary>
	public void pcColumn02Left (){
		if(Input.GetKey(KeyCode.LeftControl)){
			_targetPac._startVal -= 5;
		}
		else if(Input.GetKey(KeyCode.LeftShift)){
			_targetPac._startVal -= 30;
		}
		else if(Input.GetKey(KeyCode.LeftAlt)){
			_targetPac._startVal -= 1;
		}
		else{
			_targetPac._startVal -= 10;
		}
		// Clamping runs before the label update, so the label shows the clamped value rather than
		// the raw sum.
		pcColumn02Process ();
		_pcStartVal.text = _targetPac._startVal.ToString();
	}
	public void pcColumn02Right (){
		if(Input.GetKey(KeyCode.LeftControl)){
			_targetPac._startVal += 5;
		}
		else if(Input.GetKey(KeyCode.LeftShift)){
			_targetPac._startVal += 30;
		}
		else if(Input.GetKey(KeyCode.LeftAlt)){
			_targetPac._startVal += 1;
		}
		else{
			_targetPac._startVal += 10;
		}
		pcColumn02Process ();
		_pcStartVal.text = _targetPac._startVal.ToString();
	}
	/// <summary>
	/// The branch order matters: "M04_03" is tested before the broader "M04" prefix, and "M03_02"
	/// before "M03", or those parts would get the wider range. The same prefix can get different
	/// ranges: M10 is 0..360 at place 3 but 0..100 at place 4 or above. Parts matching no prefix
	/// are neither clamped nor animated. Names must have at least six characters, or Substring
	/// throws.
	/// </summary>
	void pcColumn02Process(){
		if(commonVariables._currentPlace == 3){
			if(_targetPac.name.Substring(0,6)=="M04_03"){
				if(_targetPac._startVal > 40){
					_targetPac._startVal = 40;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				// The value divided by the range maximum is the normalized time on layer 0, so 0
				// plays the clip's start and 40 plays its end.
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/40);
			}
			else if(_targetPac.name.Substring(0,3)=="M04" || _targetPac.name.Substring(0,3)=="M02"){
				if(_targetPac._startVal > 90){
					_targetPac._startVal = 90;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/90);
			}
			else if(_targetPac.name.Substring(0,3)=="M10"){
				if(_targetPac._startVal > 360){
					_targetPac._startVal = 360;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/360);
			}
			else if(_targetPac.name.Substring(0,3)=="M11"){
				if(_targetPac._startVal > 100){
					_targetPac._startVal = 100;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/100);
			}
			else if(_targetPac.name.Substring(0,3)=="M16"){
				if(_targetPac._startVal > 150){
					_targetPac._startVal = 150;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/150);
			}
		}
		else if(commonVariables._currentPlace >= 4){
			if(_targetPac.name.Substring(0,6)=="M03_02"){
				if(_targetPac._startVal > 40){
					_targetPac._startVal = 40;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/40);
			}
			else if(_targetPac.name.Substring(0,3)=="M03"){
				if(_targetPac._startVal > 90){
					_targetPac._startVal = 90;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/90);
			}
			else if(_targetPac.name.Substring(0,3)=="M01"){
				if(_targetPac._startVal > 360){
					_targetPac._startVal = 360;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/360);
			}
			else if(_targetPac.name.Substring(0,3)=="M10"){
				if(_targetPac._startVal > 100){
					_targetPac._startVal = 100;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/100);
			}
			else if(_targetPac.name.Substring(0,3)=="M02"){
				if(_targetPac._startVal > 60){
					_targetPac._startVal = 60;
				}
				else if(_targetPac._startVal < 0){
					_targetPac._startVal = 0;
				}
				_targetPac._animator.Play( "angle", 0, _targetPac._startVal/60);
			}
		}
	}
	/// <summary>
	/// Uses the same step table as pcColumn02Left, but on _actVal and the end-value label.
	/// </summary>
	public void pcColumn03Left (){
		if(Input.GetKey(KeyCode.LeftControl)){
			_targetPac._actVal -= 5;
		}
		else if(Input.GetKey(KeyCode.LeftShift)){
			_targetPac._actVal -= 30;
		}
		else if(Input.GetKey(KeyCode.LeftAlt)){
			_targetPac._actVal -= 1;
		}
		else{
			_targetPac._actVal -= 10;
		}
		pcColumn03limitter ();
		_pcEndVal.text = _targetPac._actVal.ToString();
	}
	public void pcColumn03Right (){
		if(Input.GetKey(KeyCode.LeftControl)){
			_targetPac._actVal += 5;
		}
		else if(Input.GetKey(KeyCode.LeftShift)){
			_targetPac._actVal += 30;
		}
		else if(Input.GetKey(KeyCode.LeftAlt)){
			_targetPac._actVal += 1;
		}
		else{
			_targetPac._actVal += 10;
		}
		pcColumn03limitter ();
		_pcEndVal.text = _targetPac._actVal.ToString();
	}
	/// <summary>
	/// These ranges repeat pcColumn02Process's table per place and prefix but leave the animator
	/// alone, so a range change has to be made in both methods.
	/// </summary>
	void pcColumn03limitter ()
	{
		if (commonVariables._currentPlace == 3) {
			if (_targetPac.name.Substring (0, 6) == "M04_03") {
				if (_targetPac._actVal > 40) {
					_targetPac._actVal = 40;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M04" || _targetPac.name.Substring (0, 3) == "M02") {
				if (_targetPac._actVal > 90) {
					_targetPac._actVal = 90;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M10") {
				if (_targetPac._actVal > 360) {
					_targetPac._actVal = 360;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M11") {
				if (_targetPac._actVal > 100) {
					_targetPac._actVal = 100;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M16") {
				if (_targetPac._actVal > 150) {
					_targetPac._actVal = 150;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			}
		} else if (commonVariables._currentPlace >= 4) {
			if (_targetPac.name.Substring (0, 6) == "M03_02") {
				if (_targetPac._actVal > 40) {
					_targetPac._actVal = 40;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M03") {
				if (_targetPac._actVal > 90) {
					_targetPac._actVal = 90;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M01") {
				if (_targetPac._actVal > 360) {
					_targetPac._actVal = 360;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M10") {
				if (_targetPac._actVal > 100) {
					_targetPac._actVal = 100;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			} else if (_targetPac.name.Substring (0, 3) == "M02") {
				if (_targetPac._actVal > 60) {
					_targetPac._actVal = 60;
				} else if (_targetPac._actVal < 0) {
					_targetPac._actVal = 0;
				}
			}
		}
	}
	public void pcColumn04Left (){
		// The speed floor defaults to 1. Only M10_02 at place 3, or M01_02 at any other place, may
		// go down to -9.
		int limit = 1;
		if(commonVariables._currentPlace == 3){
			if(_targetPac.name.Substring(0,6)=="M10_02"){
				limit = -9;
			}
		}
		else{
			if(_targetPac.name.Substring(0,6)=="M01_02"){
				limit = -9;
			}
		}
		// Decrementing only while above the floor stops exactly at it: with the floor at 1, 2
		// becomes 1 and further presses change nothing. The step is always one, whatever modifiers
		// are held.
		if(_targetPac._animationSpd > limit){
			_targetPac._animationSpd--;
		}
		_pcSpd.text = _targetPac._animationSpd.ToString();
	}
	public void pcColumn04Right (){
		// The ceiling is 9 for every part, unlike the part-dependent floor.
		if(_targetPac._animationSpd < 9){
			_targetPac._animationSpd++;
		}
		_pcSpd.text = _targetPac._animationSpd.ToString();
	}

	void openBoostConfig(){
		Vector3 uiPos;
		uiPos = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
		// WorldToScreenPoint measures pixels from the bottom-left corner. Subtracting half the
		// screen size gives an offset from the centre, shifted 50 to the right. For example, on
		// 1920x1080 a part at (1200, 700) gives (290, 160, 0).
		uiPos = new Vector3((uiPos.x - Screen.width/2) + 50 , uiPos.y - Screen.height/2 , 0);
		_partsConfigWindow2.transform.localPosition = uiPos;

		// Kept in _pc2pd so that pc2bstLeft/Right toggle this part's trail.
		_pc2pd = _targetParts.GetComponent<partsData>();
		if(_pc2pd._trail == null){
			// Returning here skips the window switch below, so the boost window does not open for
			// parts without a trail.
			return;
		}
		// The label text depends on language index 0 to 4, and indexes 1 and 4 share the English
		// words. Any other index leaves the previous text in place.
		if(config._language == 0){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "あり";
			}
			else{
				_pc2TrailVal.text = "なし";
			}
		}
		else if(config._language == 1){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
		else if(config._language == 2){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "啟用";
			}
			else{
				_pc2TrailVal.text = "無";
			}
		}
		else if(config._language == 3){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "启用";
			}
			else{
				_pc2TrailVal.text = "无";
			}
		}
		else if(config._language == 4){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
		_partsConfigWindow.SetActive(false);
		_partsConfigWindowAst.SetActive(false);
		_partsConfigWindow2.SetActive(true);
	}
	public void pc2bstLeft(){
		// After SetActive(false), activeInHierarchy is false, so this always shows the "off" text.
		_pc2pd._trail.SetActive(false);
		if(config._language == 0){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "あり";
			}
			else{
				_pc2TrailVal.text = "なし";
			}
		}
		else if(config._language == 1){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
		else if(config._language == 2){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "啟用";
			}
			else{
				_pc2TrailVal.text = "無";
			}
		}
		else if(config._language == 3){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "启用";
			}
			else{
				_pc2TrailVal.text = "无";
			}
		}
		else if(config._language == 4){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
	}
	public void pc2bstRight(){
		// activeInHierarchy also needs every parent to be active, so under an inactive parent the
		// label can still read as off after this call.
		_pc2pd._trail.SetActive(true);
		if(config._language == 0){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "あり";
			}
			else{
				_pc2TrailVal.text = "なし";
			}
		}
		else if(config._language == 1){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
		else if(config._language == 2){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "啟用";
			}
			else{
				_pc2TrailVal.text = "無";
			}
		}
		else if(config._language == 3){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "启用";
			}
			else{
				_pc2TrailVal.text = "无";
			}
		}
		else if(config._language == 4){
			if(_pc2pd._trail.activeInHierarchy){
				_pc2TrailVal.text = "Enabled";
			}
			else{
				_pc2TrailVal.text = "Disabled";
			}
		}
	}
	void openAssistConfig(){
		// Only English text is rewritten here. The stated key limit is 5 while a mod runs and 3
		// otherwise, which matches pcaRight's cap.
		if(config._language == 1){
			string num = "5";
			if(!ModEngine._runningMod){
				num = "3";
			}
			GameObject.Find("UI Root/vanish/partsDetailInput(assist)/Container/bg/title").GetComponent<UILabel>().text = "INFO";
			GameObject.Find("UI Root/vanish/partsDetailInput(assist)/Container/bg/c1").GetComponent<UILabel>().text = "Control Key";
			GameObject.Find("UI Root/vanish/partsDetailInput(assist)/Container/bg/info").GetComponent<UILabel>().text = "You can assign up to "+num+" assist keys, unique to each assist module.";
		}

		Vector3 uiPos;
		uiPos = Camera.main.WorldToScreenPoint(_targetParts.transform.position);
		uiPos = new Vector3((uiPos.x - Screen.width/2) + 50 , uiPos.y - Screen.height/2 , 0);
		_partsConfigWindowAst.transform.localPosition = uiPos;
		// Clearing first means that, for a part without assistSystem, _astSys is not left pointing
		// at the previous part. The early return then keeps the windows unchanged.
		_astSys = null;
		_astSys = _targetParts.GetComponent<assistSystem>();
		if(_astSys == null){
			return;
		}
		_pcwaVal.text = _astSys._usingKeyNum.ToString();
		_partsConfigWindow.SetActive(false);
		_partsConfigWindowAst.SetActive(true);
		_partsConfigWindow2.SetActive(false);
	}
	/// <summary>
	/// _astUsingKeySlot is indexed by key count minus one. Each step moves one count from the old
	/// slot to the new one, so the slot total stays the same. For example, going from 3 to 2 lowers
	/// slot[2] and raises slot[1]. The floor of 1 keeps the index at zero or above.
	/// </summary>
	public void pcaLeft(){
		if(_astSys._usingKeyNum > 1){
			_astUsingKeySlot[_astSys._usingKeyNum-1]--;
			_astSys._usingKeyNum--;
			_astUsingKeySlot[_astSys._usingKeyNum-1]++;
			_pcwaVal.text = _astSys._usingKeyNum.ToString();
		}
	}
	public void pcaRight(){
		// The cap is 5 keys while ModEngine._runningMod is set and 3 otherwise, so
		// _astUsingKeySlot needs at least five entries for modded play. For example, going from 2
		// to 3 lowers slot[1] and raises slot[2].
		if((ModEngine._runningMod && _astSys._usingKeyNum < 5) || (!ModEngine._runningMod && _astSys._usingKeyNum < 3)){
			_astUsingKeySlot[_astSys._usingKeyNum-1]--;
			_astSys._usingKeyNum++;
			_astUsingKeySlot[_astSys._usingKeyNum-1]++;
			_pcwaVal.text = _astSys._usingKeyNum.ToString();
		}
	}
}
