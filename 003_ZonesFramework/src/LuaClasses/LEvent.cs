using System;

namespace ZonesFramework.LuaClasses
{
  /// <summary>
  /// An event of a ZObject on the Lua side, beside LAction. Every ZObject starts with an empty
  /// list of them (ZObject.LEvents) that nothing fills or reads yet; serializable, as that list
  /// is saved with its object.
  /// </summary>
  [Serializable]
  public class LEvent
  {
  }
}
