/*
 * Carries an id and two integer values at tags 1 to 3 as a protobuf-net contract; each is required
 * and always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StartersResultInfo")]
  public partial class StartersResultInfo : global::ProtoBuf.IExtensible
  {
    public StartersResultInfo() {}
    
    private int _startersId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"startersId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int startersId
    {
      get { return _startersId; }
      set { _startersId = value; }
    }
    /// <summary>
    /// No check here keeps tempValue at or below topValue; both accept any 32-bit integer.
    /// </summary>
    private int _tempValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tempValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tempValue
    {
      get { return _tempValue; }
      set { _tempValue = value; }
    }
    /// <summary>
    /// Tag 3 uses key byte 0x18, so a topValue of 150 goes out as 0x18 0x96 0x01.
    /// </summary>
    private int _topValue;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"topValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int topValue
    {
      get { return _topValue; }
      set { _topValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
