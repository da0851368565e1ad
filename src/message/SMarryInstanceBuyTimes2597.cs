/*
 * Defines a protobuf-net message with a single required int, times, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarryInstanceBuyTimes2597")]
  public partial class SMarryInstanceBuyTimes2597 : global::ProtoBuf.IExtensible
  {
    public SMarryInstanceBuyTimes2597() {}
    
    /// <summary>
    /// IsRequired forces the value onto the wire even when it is 0, so a reader always receives an
    /// explicit count.
    /// </summary>
    private int _times;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
