/*
 * Protobuf-net contract sending a required integer, type, under tag 1 and a repeated list of
 * integers, typeList, under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqTypeShopDataListMsg1509")]
  public partial class CReqTypeShopDataListMsg1509 : global::ProtoBuf.IExtensible
  {
    public CReqTypeShopDataListMsg1509() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Read-only and created with the object, so it is never null; it is not packed, so each
    /// element gets its own tag 2 entry, an empty list writes nothing, and deserializing into a
    /// used instance appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _typeList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"typeList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> typeList
    {
      get { return _typeList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
