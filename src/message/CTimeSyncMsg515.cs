/*
 * Carries a required integer stage (field 1) and a required 64-bit time (field 2), both as
 * varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTimeSyncMsg515")]
  public partial class CTimeSyncMsg515 : global::ProtoBuf.IExtensible
  {
    public CTimeSyncMsg515() {}
    
    private int _stage;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage
    {
      get { return _stage; }
      set { _stage = value; }
    }
    /// <summary>
    /// Because time is a long it can go beyond 32 bits; a value of 1,000,000 still fits in three
    /// varint bytes after the 0x10 tag.
    /// </summary>
    private long _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
