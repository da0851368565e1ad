/*
 * Carries a repeated list of strings at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetSmashEggLogListResultMsg20024")]
  public partial class SGetSmashEggLogListResultMsg20024 : global::ProtoBuf.IExtensible
  {
    public SGetSmashEggLogListResultMsg20024() {}
    
    /// <summary>
    /// Each string is written as its own UTF-8, length-prefixed tag 1 record, and decoded entries
    /// keep their wire order; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _logList = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"logList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> logList
    {
      get { return _logList; }
    }
  
    /// <summary>
    /// Unknown-field store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
