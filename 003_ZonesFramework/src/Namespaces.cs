// The builder's files name these namespaces in using lines, but use no type from them. A
// namespace exists in an assembly only while it holds a type, so each holds one internal marker.
namespace ZonesFramework.Utilities { internal class NamespaceMarker { } }
namespace ZonesFramework.Exceptions { internal class NamespaceMarker { } }
namespace ZonesFramework.Events { internal class NamespaceMarker { } }
namespace ZonesFramework.Conditions { internal class NamespaceMarker { } }
namespace ZonesFramework.Actions { internal class NamespaceMarker { } }
