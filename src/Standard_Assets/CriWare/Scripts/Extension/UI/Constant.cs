// Constants of the UI scripts: sound effect numbers for SoundManager.PlaySE.
public class Constant
{
	public static class ME_SE_IDS
	{
		public const int SE_CFM_OK = 0;//Decide
		public const int SE_CFM_CANCEL = 2;//Back, cancel
	}
}
