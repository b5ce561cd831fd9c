//partsData._extraAbility values (numbers as buildMachine.loadParts reads them)
public enum ExtraAbility
{
	BSTViral = 2,//Oscillo: shots carry the boost virus
	DMGViral = 3,//Vaccine: shots carry the damage virus
	ORViral = 4,//Overrace: shots carry the override virus
	ManualMod = 7,//Manual gear shifting
	JKRMod = 8//JKR assist limiter
}
