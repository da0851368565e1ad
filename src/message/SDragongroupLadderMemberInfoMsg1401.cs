/*
 * Wraps one repeated list of DragongroupLadderMemberInfo at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragongroupLadderMemberInfoMsg1401")]
  public partial class SDragongroupLadderMemberInfoMsg1401 : global::ProtoBuf.IExtensible
  {
    public SDragongroupLadderMemberInfoMsg1401() {}
    
    /// <summary>
    /// Exposed without a setter, so deserializing adds one element per tag-1 entry. Deserializing
    /// into an instance that already has items appends instead of replacing them. An empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragongroupLadderMemberInfo> _info = new global::System.Collections.Generic.List<DragongroupLadderMemberInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragongroupLadderMemberInfo> info
    {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
