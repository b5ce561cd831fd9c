namespace BA2MFLoader
{
	// Loader namespace for ModEngine's .mechAsset files (ModEngine._ExperimentalMechLoader).
	public static class MechAssetLoader
	{
	}
}
