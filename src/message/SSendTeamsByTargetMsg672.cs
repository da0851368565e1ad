/*
 * A protobuf-net contract holding a single integer, state, under field number 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendTeamsByTargetMsg672")]
  public partial class SSendTeamsByTargetMsg672 : global::ProtoBuf.IExtensible
  {
    public SSendTeamsByTargetMsg672() {}
    
    private int _state;
    /// <summary>
    /// Required, so the value is written even when it is 0; as a varint, a negative value takes ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
