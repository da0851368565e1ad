/*
 * Defines a protobuf-net contract whose only field is a repeated ChapterDataUpdatetUpdateInfo list
 * under tag 1, with an extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChapterDataUpdatetMsg833")]
  public partial class SChapterDataUpdatetMsg833 : global::ProtoBuf.IExtensible
  {
    public SChapterDataUpdatetMsg833() {}
    
    /// <summary>
    /// Has no setter, so the serializer fills this existing list on read; each entry becomes its
    /// own length-delimited record with key 0x0A.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChapterDataUpdatetUpdateInfo> _updateInfo = new global::System.Collections.Generic.List<ChapterDataUpdatetUpdateInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"updateInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChapterDataUpdatetUpdateInfo> updateInfo
    {
      get { return _updateInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
