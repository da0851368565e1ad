/*
 * Carries two required ints, quitType under tag 1 and spriteId under tag 2, in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BQuitTeamMsg64")]
  public partial class BQuitTeamMsg64 : global::ProtoBuf.IExtensible
  {
    public BQuitTeamMsg64() {}
    
    private int _quitType;
    /// <summary>
    /// quitType takes any int; values the reader does not handle arrive unchanged, so the reading
    /// code must decide what to do with them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"quitType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quitType
    {
      get { return _quitType; }
      set { _quitType = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
