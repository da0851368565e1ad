/*
 * Carries two required int fields, beTransferId at tag 1 and transferResult at tag 2, each encoded
 * as a plain varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STransferDragonGroupLeaderResult800")]
  public partial class STransferDragonGroupLeaderResult800 : global::ProtoBuf.IExtensible
  {
    public STransferDragonGroupLeaderResult800() {}
    
    private int _beTransferId;
    /// <summary>
    /// IsRequired makes the serializer write the value even when it is 0; as a TwosComplement
    /// varint, a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beTransferId
    {
      get { return _beTransferId; }
      set { _beTransferId = value; }
    }
    private int _transferResult;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"transferResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int transferResult
    {
      get { return _transferResult; }
      set { _transferResult = value; }
    }
    /// <summary>
    /// Holds unknown fields read from the wire so they are written back when the message is
    /// serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
