/*
 * A protobuf-net message holding a required integer count and a required string server id.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CExchange1933")]
  public partial class CExchange1933 : global::ProtoBuf.IExtensible
  {
    public CExchange1933() {}
    
    private int _count;
    /// <summary>
    /// A varint under tag 1. For example, a count of 10 encodes as 0x08 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private string _serverId;
    /// <summary>
    /// Unlike the optional strings elsewhere, this one has no initializer and no DefaultValue, so
    /// it starts null. A value that has been set is written under tag 2 as length-prefixed text.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
