// Stand-in for the Unity engine: namespaces the game only imports (UnityEngine.SceneManagement, UnityEngine.UI).
namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementPlaceholder { }
}

namespace UnityEngine.UI
{
	internal static class UIPlaceholder { }
}
