/*
 * Protobuf-net contract carrying one required integer, combineType, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestCombineListMsg246")]
  public partial class CRequestCombineListMsg246 : global::ProtoBuf.IExtensible
  {
    public CRequestCombineListMsg246() {}
    
    private int _combineType;
    /// <summary>
    /// Required, so combineType is written even at 0; under TwosComplement a negative value would
    /// cost ten varint bytes instead of one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"combineType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int combineType
    {
      get { return _combineType; }
      set { _combineType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
