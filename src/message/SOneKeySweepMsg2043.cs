/*
 * Holds two required integers, exploreNum as field 1 and treasureNum as field 2. protobuf-net
 * serializes both as varints and always writes them, so a zero still appears on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOneKeySweepMsg2043")]
  public partial class SOneKeySweepMsg2043 : global::ProtoBuf.IExtensible
  {
    public SOneKeySweepMsg2043() {}
    
    private int _exploreNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exploreNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exploreNum
    {
      get { return _exploreNum; }
      set { _exploreNum = value; }
    }
    private int _treasureNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"treasureNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureNum
    {
      get { return _treasureNum; }
      set { _treasureNum = value; }
    }
    /// <summary>
    /// Unknown fields decoded from the wire are kept here and written out again on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
