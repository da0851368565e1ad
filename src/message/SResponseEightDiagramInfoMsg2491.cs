/*
 * Holds EightDiagramInfo entries as repeated protobuf field 1. The serializer builds the object
 * through the empty constructor, then appends each decoded entry to the list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseEightDiagramInfoMsg2491")]
  public partial class SResponseEightDiagramInfoMsg2491 : global::ProtoBuf.IExtensible
  {
    public SResponseEightDiagramInfoMsg2491() {}
    
    /// <summary>
    /// Entries keep their wire order and are not deduplicated, so repeated entries stay as separate
    /// items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EightDiagramInfo> _diagramInfo = new global::System.Collections.Generic.List<EightDiagramInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"diagramInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EightDiagramInfo> diagramInfo
    {
      get { return _diagramInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
