using System;

namespace ZonesFramework
{
  /// <summary>
  /// One comparison of a condition: Source compared with Parameter by Op. A data holder; what
  /// decides a condition is the handler of ZObject.OnQueueEvaluate.
  /// </summary>
  [Serializable]
  public class Evaluate
  {
    private Guid id;
    public Guid Id
    {
      get { return id; }
    }

    /// <summary>
    /// The template keyword, e.g. "InZone" or "Use".
    /// </summary>
    private string keyword;
    public string Keyword
    {
      get { return keyword; }
      set { keyword = value; }
    }

    private Enums.Operators op;
    public Enums.Operators Op
    {
      get { return op; }
      set { op = value; }
    }

    /// <summary>
    /// A ZObject, a Guid, "Player" or "guid.Property"; read through ToString.
    /// </summary>
    private object source;
    public object Source
    {
      get { return source; }
      set { source = value; }
    }

    private string sourceType;
    public string SourceType
    {
      get { return sourceType; }
      set { sourceType = value; }
    }

    /// <summary>
    /// A Guid, a Guid string or a literal value.
    /// </summary>
    private object parameter;
    public object Parameter
    {
      get { return parameter; }
      set { parameter = value; }
    }

    private bool custom;
    public bool Custom
    {
      get { return custom; }
      set { custom = value; }
    }

    private Guid customId;
    public Guid CustomId
    {
      get { return customId; }
      set { customId = value; }
    }

    /// <summary>
    /// "and" or "or", joining this comparison to the one before it.
    /// </summary>
    private string parentJoinOperand;
    public string ParentJoinOperand
    {
      get { return parentJoinOperand; }
      set { parentJoinOperand = value; }
    }

    private int nodeIndex;
    public int NodeIndex
    {
      get { return nodeIndex; }
      set { nodeIndex = value; }
    }

    public Evaluate()
    {
      // A fresh id for each instance, as EvaluateCollection drops a second one with the same id.
      id = Guid.NewGuid();
    }

    /// <summary>
    /// Takes the id as given, so a loaded comparison keeps its stored identity.
    /// </summary>
    public Evaluate(Guid id)
    {
      this.id = id;
    }
  }
}
