/*
 * Carries two required integers, mate1 and mate2, as a protobuf-net contract, written in that tag
 * order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BContactNoticeBroadcast1655")]
  public partial class BContactNoticeBroadcast1655 : global::ProtoBuf.IExtensible
  {
    public BContactNoticeBroadcast1655() {}
    
    private int _mate1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mate1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mate1
    {
      get { return _mate1; }
      set { _mate1 = value; }
    }
    private int _mate2;
    /// <summary>
    /// Tag byte 0x10; because it is required, a mate2 of zero is still sent as 0x10 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mate2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mate2
    {
      get { return _mate2; }
      set { _mate2 = value; }
    }
    /// <summary>
    /// Holds unknown fields so they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
