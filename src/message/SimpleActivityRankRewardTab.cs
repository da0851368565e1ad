/*
 * Carries an id, two required integer codes and two optional strings as a protobuf-net contract at
 * tags 1 to 5. The strings, at tags 2 and 5, are omitted while they hold their defaults.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SimpleActivityRankRewardTab")]
  public partial class SimpleActivityRankRewardTab : global::ProtoBuf.IExtensible
  {
    public SimpleActivityRankRewardTab() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Both string members start at their DefaultValue, so an object built with the constructor and
    /// never changed serialises only tags 1, 3 and 4.
    /// </summary>
    private string _classText = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"classText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string classText
    {
      get { return _classText; }
      set { _classText = value; }
    }
    private int _rankType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankType
    {
      get { return _rankType; }
      set { _rankType = value; }
    }
    /// <summary>
    /// Required int, so a zero state is still written as 0x20 0x00.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Kept as plain text; this type does not parse it into any other form.
    /// </summary>
    private string _lifeCycle = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lifeCycle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lifeCycle
    {
      get { return _lifeCycle; }
      set { _lifeCycle = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
