//Places of commonVariables._currentPlace that the scripts name (1: the race, 3: machine assembly)
public enum places
{
	mainGround = 1,
	asmMachine = 3
}

//The conditions of a part's animation: indices of machineDesign's condition texts, and the
//steps of the condition selector (the weapon's: none to jAct; the machine's: noneasm to jActAsm)
public enum patternConditionIndex
{
	none = 0,
	boost = 1,
	reload = 2,
	always = 3,
	fire = 4,
	kamae = 5,
	@is = 6,
	stop = 7,
	reloadL = 8,
	reloadR = 9,
	fireL = 10,
	fireR = 11,
	kamaeL = 12,
	kamaeR = 13,
	jact = 14,
	jAct = 8,
	noneasm = 0,
	alwaysasm = 2,
	isasm = 3,
	stopasm = 4,
	reloadLasm = 5,
	reloadRasm = 6,
	fireLasm = 7,
	fireRasm = 8,
	kamaeLasm = 9,
	kamaeRasm = 10,
	jActAsm = 11
}
