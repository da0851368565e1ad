/*
 * Defines a protobuf-net message that carries one required int, landerType, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CClickLanderMatchMsg595")]
  public partial class CClickLanderMatchMsg595 : global::ProtoBuf.IExtensible
  {
    public CClickLanderMatchMsg595() {}
    
    /// <summary>
    /// Required, so a landerType of 0 is written as 08 00 rather than omitted; a negative value
    /// takes ten varint bytes.
    /// </summary>
    private int _landerType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"landerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int landerType
    {
      get { return _landerType; }
      set { _landerType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
