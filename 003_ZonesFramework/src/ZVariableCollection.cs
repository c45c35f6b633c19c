namespace ZonesFramework
{
  using System;

  /// <summary>
  /// ZVariable Collection, keyed by ZVariable Id. System variables are kept apart, in
  /// Cartridge.SystemVariables.
  /// </summary>
  [Serializable]
  public class ZVariableCollection : IdCollection<ZVariable>
  {
    protected override Guid IdOf(ZVariable obj)
    {
      return obj.Id;
    }
  }
}
