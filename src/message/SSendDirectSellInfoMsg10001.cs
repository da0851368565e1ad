/*
 * Transports a repeated list of DirectSellInfo sub-messages at tag 1; protobuf-net encodes each
 * element as its own length-delimited message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDirectSellInfoMsg10001")]
  public partial class SSendDirectSellInfoMsg10001 : global::ProtoBuf.IExtensible
  {
    public SSendDirectSellInfoMsg10001() {}
    
    /// <summary>
    /// Never null; decoding into an existing instance appends to whatever is already here, so
    /// reusing an instance needs a Clear first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DirectSellInfo> _infos = new global::System.Collections.Generic.List<DirectSellInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DirectSellInfo> infos
    {
      get { return _infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
