/*
 * Carries one required integer, result, at tag 1, encoded as a varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetLuckCarRewardResultMsg10033")]
  public partial class SGetLuckCarRewardResultMsg10033 : global::ProtoBuf.IExtensible
  {
    public SGetLuckCarRewardResultMsg10033() {}
    
    /// <summary>
    /// An int, not a bool, so it can hold more than two outcomes; it is written even when 0, and
    /// negative values take ten bytes on the wire.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
