/*
 * Wraps a single required int, times, under tag 1, so a count of zero is still written rather than
 * dropped.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateSendRedPacketTimesMsg995")]
  public partial class SUpdateSendRedPacketTimesMsg995 : global::ProtoBuf.IExtensible
  {
    public SUpdateSendRedPacketTimesMsg995() {}
    
    private int _times;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    /// <summary>
    /// Keeps fields with unknown tags read during deserialization so they can be written back out;
    /// Extensible.GetExtensionObject creates it lazily only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
