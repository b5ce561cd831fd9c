using UnityEngine;

public class keyAssignSetup : MonoBehaviour 
{
    // Use this for initialization
	//within this script we wil create mapping for all keys and each axis to be mapped to each keyboard key in list of button/axis's to be 
	//mapped within controlableObject-script
	//for each keyboard-key you can enter supporting gamepad/joystick input. 
	//in addition you can also resigter gamepad/keyboard keys and associate named axis's to be a combination of the defind keys. (e.g. "left" , "right" = steeraxis)
	//based on these keys and axis's the cInput-script can guery a value that is exported to the properbly program-variabel for every defind axis.
	
	//most of the keys have a alternative gamepadbutton assigned, although you can swap functions in all setable variabels like 
	//"left" to be replaced by Horizontal=D-pad horizontal 

	void Awake() {
		// Unity runs every Awake before any Start, so Init has finished before the SetKey and
		// SetAxis calls below.
		cInput.Init();
	}
	void Start () {
	cInput.SetKey("left","A","Joy1 Axis 1-");
	cInput.SetKey("right", "D","Joy1 Axis 1+");
	// Each axis is set only after the keys it names, so both keys already exist when the axis is
	// built.
	cInput.SetAxis("turn","left","right",6,6);
	
	cInput.SetKey("brake","S","Joy1 Axis 2+");
	cInput.SetAxis("brakeAxis","brake",4,4);
	
	cInput.SetKey("Latk","Mouse0","Joystick1Button4");
	cInput.SetKey("Ratk","Mouse1","Joystick1Button5");
	
	cInput.SetKey("boost","W","Joy1 Axis 9+");
	cInput.SetKey("sboost","Space","Joy1 Axis 10+");
	cInput.SetKey("override","T","Joystick1Button8");
	
	cInput.SetKey("rs","Tab","Joystick1Button9");
	cInput.SetKey("rep","Z","Joystick1Button6"); 
	
	cInput.SetKey("ast1","Alpha1","Joy1 Axis 6-");
	cInput.SetKey("ast2", "Alpha2","Joy1 Axis 7+");
	cInput.SetKey("ast3","Alpha3","Joy1 Axis 6+");
	
	cInput.SetKey("back","LeftControl","Joystick1Button3");
	
	cInput.SetKey("camSwitch","V","Joy1 Axis 7-");
	// "None" gives these camera keys no keyboard binding, so only Joy1 Axis 4 and 5 turn the
	// camera.
	cInput.SetKey("camLeft","None","Joy1 Axis 4-");
	cInput.SetKey("camRight","None","Joy1 Axis 4+");
	cInput.SetAxis("camTurn","camLeft","camRight",5,5);
	
	cInput.SetKey("camUp","None","Joy1 Axis 5-");
	cInput.SetKey("camDown","None","Joy1 Axis 5+");
	// camDown is passed before camUp here; swapping the two reverses the direction camTurn2
	// reports.
	cInput.SetAxis("camTurn2","camDown","camUp",5,5);
	
	cInput.SetKey("pause","Joystick1Button7");
	cInput.SetKey("ui","Minus","");
	cInput.SetKey("css","F11","");
	
	//cockpit keys
	cInput.SetKey("cleft","J","Joy1 Axis 1-");
	cInput.SetKey("cright","L","Joy1 Axis 1+");
	cInput.SetAxis("cmoveX","cleft","cright",6,6);
	cInput.SetKey("cup","I","Joy1 Axis 2-");
	cInput.SetKey("cdown","K","Joy1 Axis 2+");
	cInput.SetAxis("cmoveY","cup","cdown",6,6);
	cInput.SetKey("cforward","W","Joy1 Axis 9+");
	cInput.SetKey("cback","S","Joy1 Axis 10+");
	cInput.SetAxis("cmoveZ","cforward","cback",6,6);
	// crx+ takes the negative half of Joy1 Axis 4 and crx- the positive half; cry below does the
	// same.
	cInput.SetKey("crx+","Joy1 Axis 4-"); 
	cInput.SetKey("crx-","Joy1 Axis 4+");
	cInput.SetAxis("crx","crx+","crx-",6,6);
	cInput.SetKey("cry+","Joy1 Axis 5-");
	cInput.SetKey("cry-","Joy1 Axis 5+");
	cInput.SetAxis("cry","cry+","cry-",6,6);
	cInput.SetKey("crz+","Q","Joystick1Button4");
	cInput.SetKey("crz-","E","Joystick1Button5");
	cInput.SetAxis("crz","crz+","crz-",6,6);
	// F11 is bound to both css and cshot.
	cInput.SetKey("cshot","F11","Joystick1Button3");
	cInput.SetKey("csettings","Joystick1Button7");
	cInput.SetKey("shiftUp","LeftShift","Joystick1Button1");
	cInput.SetKey("shiftDown","CapsLock","Joystick1Button2");
	cInput.SetKey("ast4","Alpha4");
	cInput.SetKey("ast5","Alpha5");
	cInput.SetKey("shiftNeutral","");
	cInput.SetKey("sbLeft","");
	cInput.SetKey("sbRight","");
	}
}
