/*
 * Union battle tower result as a protobuf-net contract. Five integer fields are required and
 * always written: a long time, a type, a union id, a state and an id. Three strings are optional
 * with an empty default. Because an empty string equals that default, empty names or content are
 * left off the wire and decode back to empty, never null, so readers see the same value either
 * way. Unknown tags round-trip through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionBattleTowerInfoResultMsg2249")]
  public partial class SResponseUnionBattleTowerInfoResultMsg2249 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionBattleTowerInfoResultMsg2249() {}
    
    private long _battleTime;
    /// <summary>
    /// The only 64-bit field here; its varint can carry values beyond the int range of the other
    /// numeric fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleTime
    {
      get { return _battleTime; }
      set { _battleTime = value; }
    }
    private int _battleType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleType
    {
      get { return _battleType; }
      set { _battleType = value; }
    }
    private int _battleUnionId;
    /// <summary>
    /// Required, so a zero id is still written and cannot be told apart from a default on the
    /// receiving side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battleUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleUnionId
    {
      get { return _battleUnionId; }
      set { _battleUnionId = value; }
    }
    private string _battleUnionName = "";
    /// <summary>
    /// Optional with an empty default: setting it to empty omits tag 4 from the output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battleUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string battleUnionName
    {
      get { return _battleUnionName; }
      set { _battleUnionName = value; }
    }
    private string _content = "";
    /// <summary>
    /// Null is not substituted by the getter, so assigning null leaves the property null until a
    /// decode or another assignment replaces it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _currState;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _leaderUnionName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"leaderUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderUnionName
    {
      get { return _leaderUnionName; }
      set { _leaderUnionName = value; }
    }
    /// <summary>
    /// Stores tags this contract does not declare so they survive re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
