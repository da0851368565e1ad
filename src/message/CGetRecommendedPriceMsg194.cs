/*
 * Carries one integer, itemModelId, as field 1 of the protobuf-net contract
 * CGetRecommendedPriceMsg194; unrecognized wire fields are stored in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRecommendedPriceMsg194")]
  public partial class CGetRecommendedPriceMsg194 : global::ProtoBuf.IExtensible
  {
    public CGetRecommendedPriceMsg194() {}
    
    /// <summary>
    /// Required, so an unassigned instance still sends 0. As a two's-complement varint it takes one
    /// byte for 0 to 127 and ten bytes when negative.
    /// </summary>
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
