namespace ZonesFramework
{
  using System;

  /// <summary>
  /// Item Collection, keyed by Item Id.
  /// </summary>
  [Serializable]
  public class ItemCollection : IdCollection<Item>
  {
    protected override Guid IdOf(Item obj)
    {
      return obj.Id;
    }
  }
}
