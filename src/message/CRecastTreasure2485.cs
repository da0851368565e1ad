/*
 * Carries one required int, treasureId, under tag 1. It is written even when it is zero, and
 * unknown fields from the wire are kept in extensionObject for re-serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRecastTreasure2485")]
  public class CRecastTreasure2485 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
