/*
 * Holds three required ints at tags 1 to 3, written on every serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletStrengthenInfo")]
  public partial class TempletStrengthenInfo : global::ProtoBuf.IExtensible
  {
    public TempletStrengthenInfo() {}
    
    /// <summary>
    /// Any int fits, negatives included. Because all three fields are required, a fresh instance
    /// with zeros encodes to six bytes.
    /// </summary>
    private int _failNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"failNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int failNum
    {
      get { return _failNum; }
      set { _failNum = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _moduleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    /// <summary>
    /// Keeps undeclared tags across a read and write; null until protobuf-net asks for it with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
