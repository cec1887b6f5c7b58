// Stand-in for third-party namespaces that the game only names in using directives (Unity's
// iOS, networking, player-loop and social modules, the IFix hot-fix framework, HOTween, JsonFx
// and two script libraries; StrangeIoC's injector.impl holds InjectionBinder). An empty
// namespace is not visible from another assembly, so each holds one internal marker type.
namespace UnityEngine.iOS { internal static class NamespaceMarker { } }
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.PlayerLoop { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
namespace IFix.Core { internal static class NamespaceMarker { } }
namespace Holoville.HOTween { internal static class NamespaceMarker { } }
namespace Pathfinding.Serialization.JsonFx { internal static class NamespaceMarker { } }
namespace ME { internal static class NamespaceMarker { } }
namespace AScript { internal static class NamespaceMarker { } }
