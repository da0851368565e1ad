/*
 * Wraps one required integer, mountHoleId, as protobuf field 1, together with the extension slot
 * protobuf-net uses for fields it cannot map. Because the field is required, it is written even
 * when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenMountHoleMsg541")]
  public partial class SOpenMountHoleMsg541 : global::ProtoBuf.IExtensible
  {
    public SOpenMountHoleMsg541() {}
    
    private int _mountHoleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mountHoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mountHoleId
    {
      get { return _mountHoleId; }
      set { _mountHoleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
