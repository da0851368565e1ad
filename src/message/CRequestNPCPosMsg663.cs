/*
 * Protobuf-net request contract with two ints, groupId as field 1 and npcModelId as field 2, both
 * required and varint-encoded.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestNPCPosMsg663")]
  public partial class CRequestNPCPosMsg663 : global::ProtoBuf.IExtensible
  {
    public CRequestNPCPosMsg663() {}
    
    private int _groupId;
    /// <summary>
    /// Required means the field is written even at 0, so the receiver always sees both values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private int _npcModelId;
    /// <summary>
    /// Field number 2 ties this member to the wire format. Renumbering it would make peers read
    /// npcModelId into the wrong member or drop it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"npcModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcModelId
    {
      get { return _npcModelId; }
      set { _npcModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
