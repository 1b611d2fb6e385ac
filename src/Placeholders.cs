// Namespaces that WorldPlate.cs and PVECampaignScreen.cs import without using anything from them; a using needs a type there.
namespace Zenmetor.EffectsLibrary
{
	class EffectsLibraryPlaceholder
	{
	}
}

namespace Zenmetor.SocialNetworking
{
	class SocialNetworkingPlaceholder
	{
	}
}
