/*
 * Wraps a single required int, can, at tag 1; protobuf-net always writes it, even when 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendServerResultMsg2327")]
  public partial class SSendServerResultMsg2327 : global::ProtoBuf.IExtensible
  {
    public SSendServerResultMsg2327() {}
    
    /// <summary>
    /// An int rather than a bool, so any integer the sender chooses arrives unchanged.
    /// </summary>
    private int _can;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"can", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int can
    {
      get { return _can; }
      set { _can = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
