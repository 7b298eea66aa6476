// Stand-in for the Unity engine: namespaces the scripts import and never use.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.SocialPlatforms
{
}
