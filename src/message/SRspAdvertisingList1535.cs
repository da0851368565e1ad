/*
 * Carries a repeated int list, an optional string and a required int for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspAdvertisingList1535")]
  public partial class SRspAdvertisingList1535 : global::ProtoBuf.IExtensible
  {
    public SRspAdvertisingList1535() {}
    
    /// <summary>
    /// Unpacked: each int gets its own tag byte 8, and an empty list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _advertising = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"advertising", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> advertising
    {
      get { return _advertising; }
    }
  
    private string _cdn = "";
    /// <summary>
    /// Left off the wire while it equals the DefaultValue, and read back as the initializer when
    /// absent, so the two must stay equal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cdn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cdn
    {
      get { return _cdn; }
      set { _cdn = value; }
    }
    private int _version;
    /// <summary>
    /// Required, so it is sent even when zero, unlike the string before it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int version
    {
      get { return _version; }
      set { _version = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
