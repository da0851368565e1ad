/*
 * Holds a single required integer, beTransferId, as protobuf field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTransferDragonGroupLeader799")]
  public partial class CTransferDragonGroupLeader799 : global::ProtoBuf.IExtensible
  {
    public CTransferDragonGroupLeader799() {}
    
    /// <summary>
    /// Always serialized, including at 0; beTransferId = 64 encodes as 0x08 0x40, while 128 needs
    /// 0x80 0x01.
    /// </summary>
    private int _beTransferId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beTransferId
    {
      get { return _beTransferId; }
      set { _beTransferId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
