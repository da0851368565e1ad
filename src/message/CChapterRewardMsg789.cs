/*
 * Defines a protobuf-net message of two required ints, with chapterId at tag 1 and eventId at tag
 * 2, both written even when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChapterRewardMsg789")]
  public partial class CChapterRewardMsg789 : global::ProtoBuf.IExtensible
  {
    public CChapterRewardMsg789() {}
    
    private int _chapterId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    /// <summary>
    /// Tag 2 gives key byte 0x10, so an eventId of 3 encodes as 10 03; values of 128 and above need
    /// a second varint byte.
    /// </summary>
    private int _eventId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
