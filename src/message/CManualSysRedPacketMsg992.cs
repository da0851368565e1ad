/*
 * A protobuf-net contract that pairs a required int, modelId, as field 1 with an optional string,
 * redPacketId, as field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CManualSysRedPacketMsg992")]
  public partial class CManualSysRedPacketMsg992 : global::ProtoBuf.IExtensible
  {
    public CManualSysRedPacketMsg992() {}
    
    /// <summary>
    /// The field is required, so it is written even when it is 0. The shown code sets no range for
    /// it.
    /// </summary>
    private int _modelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// The value is left out of the stream while it equals the "" default. This initializer
    /// restores "" when a reader finds no field 2.
    /// </summary>
    private string _redPacketId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"redPacketId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string redPacketId
    {
      get { return _redPacketId; }
      set { _redPacketId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
