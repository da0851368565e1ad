/*
 * Carries ChapterDataInfo entries as repeated field 1. The list keeps the entries in wire order,
 * and fields the contract does not know go to the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseChapterListMsg788")]
  public partial class SResponseChapterListMsg788 : global::ProtoBuf.IExtensible
  {
    public SResponseChapterListMsg788() {}
    
    /// <summary>
    /// Created with the object, so a decoded reply with zero chapters yields an empty list, never
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChapterDataInfo> _chapterDatas = new global::System.Collections.Generic.List<ChapterDataInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"chapterDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChapterDataInfo> chapterDatas
    {
      get { return _chapterDatas; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
