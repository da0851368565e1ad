/*
 * Pairs a required bagType integer with an optional nested LitimedTimeItemInfo as a protobuf-net
 * contract under tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveLitimedTimeItemMsg501")]
  public partial class SRemoveLitimedTimeItemMsg501 : global::ProtoBuf.IExtensible
  {
    public SRemoveLitimedTimeItemMsg501() {}
    
    private int _bagType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    /// <summary>
    /// The nested object is written as a length-prefixed sub-message only when non-null; when tag 2
    /// is missing the property stays null, so readers must check it.
    /// </summary>
    private LitimedTimeItemInfo _id = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LitimedTimeItemInfo id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
