/*
 * Pairs a required int, giftId, at tag 1 with a required bool, result, at tag 2; both are always
 * serialized, so a false result with giftId 0 is still sent as explicit values.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendGiveGiftResultMsg707")]
  public partial class SSendGiveGiftResultMsg707 : global::ProtoBuf.IExtensible
  {
    public SSendGiveGiftResultMsg707() {}
    
    private int _giftId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    /// <summary>
    /// Encoded as a varint 0 or 1.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
