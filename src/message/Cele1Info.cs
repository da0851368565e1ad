/*
 * Declares a protobuf-net contract with an optional string kv in field 1 and a required integer
 * state in field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele1Info")]
  public partial class Cele1Info : global::ProtoBuf.IExtensible
  {
    public Cele1Info() {}
    
    /// <summary>
    /// Initialized to "" so kv is never null after construction or decoding unless a caller assigns
    /// null; an empty value is not written.
    /// </summary>
    private string _kv = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kv
    {
      get { return _kv; }
      set { _kv = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
