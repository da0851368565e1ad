/*
 * Declares a protobuf-net contract with two required ints, favor under tag 1 and npcId under tag
 * 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateNPCFavorInfo459")]
  public partial class SUpdateNPCFavorInfo459 : global::ProtoBuf.IExtensible
  {
    public SUpdateNPCFavorInfo459() {}
    
    private int _favor;
    /// <summary>
    /// Each is written as a one-byte key plus a varint, so favor 150 takes three bytes in all; zero
    /// is still written because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"favor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int favor
    {
      get { return _favor; }
      set { _favor = value; }
    }
    private int _npcId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"npcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcId
    {
      get { return _npcId; }
      set { _npcId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
