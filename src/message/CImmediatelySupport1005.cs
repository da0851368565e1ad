/*
 * Protobuf-net contract with a single required integer, itemIndex, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CImmediatelySupport1005")]
  public partial class CImmediatelySupport1005 : global::ProtoBuf.IExtensible
  {
    public CImmediatelySupport1005() {}
    
    /// <summary>
    /// Always serialized because it is required: an itemIndex of 0 gives 08 00, and 200 gives 08 C8
    /// 01.
    /// </summary>
    private int _itemIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemIndex
    {
      get { return _itemIndex; }
      set { _itemIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
