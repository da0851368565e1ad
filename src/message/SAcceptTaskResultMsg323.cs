/*
 * Wraps a single required int result under tag 1; protobuf-net writes it on every serialization,
 * so a result of 0 still appears as the two bytes 0x08 0x00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAcceptTaskResultMsg323")]
  public partial class SAcceptTaskResultMsg323 : global::ProtoBuf.IExtensible
  {
    public SAcceptTaskResultMsg323() {}
    
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
