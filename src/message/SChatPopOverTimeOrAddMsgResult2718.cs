/*
 * Defines a protobuf-net contract holding one optional ChatPopInfo object under tag 1, plus an
 * extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChatPopOverTimeOrAddMsgResult2718")]
  public partial class SChatPopOverTimeOrAddMsgResult2718 : global::ProtoBuf.IExtensible
  {
    public SChatPopOverTimeOrAddMsgResult2718() {}
    
    /// <summary>
    /// Starts null and is not required, so a null value is left out on write, and a message without
    /// tag 1 reads back with this still null.
    /// </summary>
    private ChatPopInfo _chatPoInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatPoInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ChatPopInfo chatPoInfo
    {
      get { return _chatPoInfo; }
      set { _chatPoInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
