/*
 * Describes a protobuf-net message with one optional string and two required integers, one of them
 * 64-bit, each handled by the serializer under its field number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele7Info")]
  public partial class Cele7Info : global::ProtoBuf.IExtensible
  {
    public Cele7Info() {}
    
    private string _url = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    private long _timestamp;
    /// <summary>
    /// Stored as a long and written as a plain varint, so values beyond the int range survive. A
    /// negative value costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }
    /// <summary>
    /// Required, so it is always written, even when 0.
    /// </summary>
    private int _bossModelId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bossModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossModelId
    {
      get { return _bossModelId; }
      set { _bossModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
