/*
 * Wraps one required int, pos, under tag 1 as a varint; the class has no logic beyond the
 * protobuf-net contract and the extension storage.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspLevelUpEquipSoulResultMsg1623")]
  public partial class SRspLevelUpEquipSoulResultMsg1623 : global::ProtoBuf.IExtensible
  {
    public SRspLevelUpEquipSoulResultMsg1623() {}
    
    /// <summary>
    /// A pos of 0 still writes 08 00, two bytes, because the member is required.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
