// Stand-in for Unity's UnityEngine.SocialPlatforms namespace. Not Unity's code: the game only
// has `using UnityEngine.SocialPlatforms;` and calls nothing from it, so the namespace just has
// to exist.
namespace UnityEngine.SocialPlatforms
{
	internal static class SocialPlatformsPlaceholder
	{
	}
}
