/*
 * Carries one integer, taskId, as field 1 of the protobuf-net contract CGetDispatchReward2025;
 * unrecognized incoming fields are stored in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetDispatchReward2025")]
  public partial class CGetDispatchReward2025 : global::ProtoBuf.IExtensible
  {
    public CGetDispatchReward2025() {}
    
    /// <summary>
    /// Required, so it is written even when 0. As a two's-complement varint it takes one byte for 0
    /// to 127 and ten bytes for a negative id.
    /// </summary>
    private int _taskId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
