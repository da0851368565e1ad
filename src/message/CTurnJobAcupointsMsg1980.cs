/*
 * One required integer, pId, forms this protobuf message under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTurnJobAcupointsMsg1980")]
  public partial class CTurnJobAcupointsMsg1980 : global::ProtoBuf.IExtensible
  {
    public CTurnJobAcupointsMsg1980() {}
    
    /// <summary>
    /// Stored as a plain int with varint encoding, so pId = 25 becomes 0x08 0x19 and any negative
    /// value takes ten bytes.
    /// </summary>
    private int _pId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pId
    {
      get { return _pId; }
      set { _pId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
