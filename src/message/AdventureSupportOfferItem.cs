/*
 * One offer slot inside AdvenTureSupportOrder.offerItems, as a protobuf-net message. It has
 * required integers cargoId and index, two required flags and an optional offerName string. The
 * flags are encoded as single-byte varints 0 or 1 and, being required, are written even when
 * false. Extension fields are preserved through extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdventureSupportOfferItem")]
  public partial class AdventureSupportOfferItem : global::ProtoBuf.IExtensible
  {
    public AdventureSupportOfferItem() {}
    
    private int _cargoId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cargoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cargoId
    {
      get { return _cargoId; }
      set { _cargoId = value; }
    }
    private bool _hadReqHelp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hadReqHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hadReqHelp
    {
      get { return _hadReqHelp; }
      set { _hadReqHelp = value; }
    }
    /// <summary>
    /// index is only field 3 on the wire and is not checked against a position in the parent list.
    /// Duplicates or gaps therefore decode unchanged.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private bool _isOfferEd;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isOfferEd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOfferEd
    {
      get { return _isOfferEd; }
      set { _isOfferEd = value; }
    }
    /// <summary>
    /// Omitted from the output while it equals "", and restored to "" by the initialiser when
    /// absent on read.
    /// </summary>
    private string _offerName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"offerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string offerName
    {
      get { return _offerName; }
      set { _offerName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
