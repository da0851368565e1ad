/*
 * Declares a protobuf-net contract whose one required int, coolingTime, is carried under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCoolingStateMsg1163")]
  public partial class SUpdateCoolingStateMsg1163 : global::ProtoBuf.IExtensible
  {
    public SUpdateCoolingStateMsg1163() {}
    
    private int _coolingTime;
    /// <summary>
    /// IsRequired means a zero coolingTime is still written out instead of being left off the wire;
    /// a negative value becomes a ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coolingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int coolingTime
    {
      get { return _coolingTime; }
      set { _coolingTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
