/*
 * Carries three required members, two bools and one int, which protobuf-net writes on every
 * serialization even when they hold false or zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddNPCToContactsResultMsg458")]
  public partial class SAddNPCToContactsResultMsg458 : global::ProtoBuf.IExtensible
  {
    public SAddNPCToContactsResultMsg458() {}
    
    private bool _needAlert;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"needAlert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool needAlert
    {
      get { return _needAlert; }
      set { _needAlert = value; }
    }
    private int _npcId;
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so a negative npcId takes ten bytes on the
    /// wire. Tag 2 must stay unchanged for the peer to keep reading it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"npcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcId
    {
      get { return _npcId; }
      set { _npcId = value; }
    }
    private bool _success;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    /// <summary>
    /// Backs IExtensible and is created only on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
