/*
 * Defines a protobuf-net contract with three required fields: an int chatPopId, a bool result and
 * an int type under tags 1 to 3. Because they are required, all three are written even when they
 * hold 0 or false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChatPopEquipMsgResult2725")]
  public partial class SChatPopEquipMsgResult2725 : global::ProtoBuf.IExtensible
  {
    public SChatPopEquipMsgResult2725() {}
    
    private int _chatPopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatPopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chatPopId
    {
      get { return _chatPopId; }
      set { _chatPopId = value; }
    }
    private bool _result;
    /// <summary>
    /// Written under tag 2 as key 0x10 and then 0x01 for true or 0x00 for false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
