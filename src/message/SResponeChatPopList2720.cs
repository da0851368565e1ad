/*
 * Wraps a single repeated field, number 1, of ChatPopInfo messages, so a reply with no entries
 * encodes to an empty body and decodes to an empty list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponeChatPopList2720")]
  public partial class SResponeChatPopList2720 : global::ProtoBuf.IExtensible
  {
    public SResponeChatPopList2720() {}
    
    /// <summary>
    /// The list instance is fixed for the object's life, so merging the same bytes twice into one
    /// object appends the entries a second time instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChatPopInfo> _chatPopInfo = new global::System.Collections.Generic.List<ChatPopInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"chatPopInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChatPopInfo> chatPopInfo
    {
      get { return _chatPopInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
