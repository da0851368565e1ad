// Stand-in of the Unity engine: engine namespaces the scripts name in using lines only.
namespace UnityEngine.Serialization { }
namespace UnityEngine.Assertions { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Rendering { }
namespace UnityEditor { }
