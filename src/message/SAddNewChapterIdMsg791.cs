/*
 * Wraps one optional ChapterDataInfo under tag 1. When chapterDatas is null nothing is written, so
 * an empty payload decodes with a null member rather than an empty object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddNewChapterIdMsg791")]
  public partial class SAddNewChapterIdMsg791 : global::ProtoBuf.IExtensible
  {
    public SAddNewChapterIdMsg791() {}
    
    private ChapterDataInfo _chapterDatas = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chapterDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ChapterDataInfo chapterDatas
    {
      get { return _chapterDatas; }
      set { _chapterDatas = value; }
    }
    /// <summary>
    /// Holds fields with unknown tags read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
