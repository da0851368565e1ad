/*
 * Contract carrying one required int, nameId, on tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketSearchItemMsg250")]
  public partial class CBlackMarketSearchItemMsg250 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketSearchItemMsg250() {}
    
    private int _nameId;
    /// <summary>
    /// Required, so nameId 0 is still sent as 08 00; nameId 1000 encodes as 08 E8 07, and negative
    /// values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nameId
    {
      get { return _nameId; }
      set { _nameId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
