/*
 * Holds two required ints, index as protobuf field 1 and tabType as field 2, and keeps unknown
 * fields in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPullUnionTreasury1929")]
  public partial class CPullUnionTreasury1929 : global::ProtoBuf.IExtensible
  {
    public CPullUnionTreasury1929() {}
    
    private int _index;
    /// <summary>
    /// Both fields are required, so index is written even when it is 0, and the tag number rather
    /// than the order of declaration identifies it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _tabType;
    /// <summary>
    /// Like index, tabType is a plain varint and is always written. A negative value takes 10
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tabType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tabType
    {
      get { return _tabType; }
      set { _tabType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
