// Loader namespace for ModEngine's .mechAsset files (ModEngine._ExperimentalMechLoader), which
// ModPartManagment takes with `using BA2MFLoader;`.
namespace BA2MFLoader
{
}
