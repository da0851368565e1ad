/*
 * Carries a list of UnionActiveStateInfo entries, a required join flag and a required join count,
 * serialized by protobuf-net under field numbers 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionActiveStateInfoMsg1412")]
  public partial class SUnionActiveStateInfoMsg1412 : global::ProtoBuf.IExtensible
  {
    public SUnionActiveStateInfoMsg1412() {}
    
    /// <summary>
    /// The list has only a getter and starts empty, so deserializing adds entries to it, and an
    /// absent field leaves it empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionActiveStateInfo> _info = new global::System.Collections.Generic.List<UnionActiveStateInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionActiveStateInfo> info
    {
      get { return _info; }
    }
  
    private bool _isJoin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isJoin
    {
      get { return _isJoin; }
      set { _isJoin = value; }
    }
    private int _joinNum;
    /// <summary>
    /// TwosComplement writes a plain varint: a count of 5 takes one byte, but any negative count
    /// takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"joinNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int joinNum
    {
      get { return _joinNum; }
      set { _joinNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
