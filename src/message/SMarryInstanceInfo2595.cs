/*
 * Defines a protobuf-net message of three required ints, buyTimes, times and type, numbered 1 to
 * 3. Because every field is required, each is written even at 0, so a decoded 0 always came from
 * the sender rather than from absence.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarryInstanceInfo2595")]
  public partial class SMarryInstanceInfo2595 : global::ProtoBuf.IExtensible
  {
    public SMarryInstanceInfo2595() {}
    
    /// <summary>
    /// Varint encoded: values from 0 to 127 fit in one byte, while 128 needs two.
    /// </summary>
    private int _buyTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buyTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buyTimes
    {
      get { return _buyTimes; }
      set { _buyTimes = value; }
    }
    private int _times;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
