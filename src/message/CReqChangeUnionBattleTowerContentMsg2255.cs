/*
 * Wraps a single optional string, content, at tag 1 of the protobuf-net contract
 * CReqChangeUnionBattleTowerContentMsg2255, and keeps undeclared wire fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqChangeUnionBattleTowerContentMsg2255")]
  public partial class CReqChangeUnionBattleTowerContentMsg2255 : global::ProtoBuf.IExtensible
  {
    public CReqChangeUnionBattleTowerContentMsg2255() {}
    
    private string _content = "";
    /// <summary>
    /// Not required and defaulted to "", so an empty content is left off the wire entirely, and a
    /// reader that finds no tag 1 leaves content as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
