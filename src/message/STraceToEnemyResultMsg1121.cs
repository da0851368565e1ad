/*
 * Carries the result of a trace request with six fields. Five are required: integers enemyId, type
 * and worldId, a long lastTraceTime and a bool result. The sixth, a Vector2Msg targetPos, is
 * optional. Only targetPos can be absent after a read. Nothing here links targetPos to result, so
 * a caller must check targetPos for null on its own.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STraceToEnemyResultMsg1121")]
  public partial class STraceToEnemyResultMsg1121 : global::ProtoBuf.IExtensible
  {
    public STraceToEnemyResultMsg1121() {}
    
    private int _enemyId;
    /// <summary>
    /// enemyId is tag 1. Being required, it is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"enemyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyId
    {
      get { return _enemyId; }
      set { _enemyId = value; }
    }
    private long _lastTraceTime;
    /// <summary>
    /// lastTraceTime is a 64-bit signed varint. Large positive values fit, and negatives take ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTraceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastTraceTime
    {
      get { return _lastTraceTime; }
      set { _lastTraceTime = value; }
    }
    private bool _result;
    /// <summary>
    /// Encoded as varint 0 or 1 and always present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private Vector2Msg _targetPos = null;
    /// <summary>
    /// Starts as null. A null targetPos is not written, and a read without tag 4 leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    private int _type;
    /// <summary>
    /// type is tag 5, required. It is declared after targetPos, and that order does not affect
    /// encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _worldId;
    /// <summary>
    /// worldId is tag 6, a required signed varint written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Stores fields with tags other than 1 to 6 so that a read followed by a write keeps them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
