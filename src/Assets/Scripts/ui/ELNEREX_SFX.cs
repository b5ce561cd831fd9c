// Sound effect numbers of the paint menu for SoundManager.PlaySE.
public class ELNEREX_SFX
{
	public const int SFX_SELECT_00 = 0;//Decide (colour saved)
	public const int SFX_SELECT_01 = 3;//Select (paint place chosen)
}
