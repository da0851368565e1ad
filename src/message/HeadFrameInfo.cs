/*
 * Carries an hfId, an overTime value and an integer status as a protobuf-net message of three
 * required integer fields on tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HeadFrameInfo")]
  public partial class HeadFrameInfo : global::ProtoBuf.IExtensible
  {
    public HeadFrameInfo() {}
    
    private int _hfId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hfId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hfId
    {
      get { return _hfId; }
      set { _hfId = value; }
    }
    private int _overTime;
    /// <summary>
    /// overTime is a 32-bit signed int whose unit this class does not fix. A zero is still written
    /// because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int overTime
    {
      get { return _overTime; }
      set { _overTime = value; }
    }
    private int _status;
    /// <summary>
    /// status is an opaque integer here; no value is given a name or checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
