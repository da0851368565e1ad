/*
 * Declares a protobuf-net contract carrying a single required integer, treasureId, in field 1,
 * encoded as a varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnlockTreasureMsg1701")]
  public partial class CUnlockTreasureMsg1701 : global::ProtoBuf.IExtensible
  {
    public CUnlockTreasureMsg1701() {}
    
    private int _treasureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    /// <summary>
    /// Filled lazily by Extensible.GetExtensionObject, and only when createIfMissing is true; it
    /// holds fields the contract does not declare so they survive a read and rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
