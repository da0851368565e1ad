/*
 * Holds one int, operation, as required field 1 of the protobuf-net contract
 * CRedPacketOneKeyMsg2028, with an extension store for unrecognised fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRedPacketOneKeyMsg2028")]
  public partial class CRedPacketOneKeyMsg2028 : global::ProtoBuf.IExtensible
  {
    public CRedPacketOneKeyMsg2028() {}
    
    private int _operation;
    /// <summary>
    /// IsRequired means operation is written even when it is 0; the TwosComplement format makes
    /// negative values ten-byte varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operation
    {
      get { return _operation; }
      set { _operation = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
