/*
 * A protobuf-net message with one required integer, type, under field 1; because it is required it
 * is written even at its default of 0, giving 0x08 0x00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTakeTombDailyReward2841")]
  public partial class CTakeTombDailyReward2841 : global::ProtoBuf.IExtensible
  {
    public CTakeTombDailyReward2841() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Holds unrecognized fields between a read and a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
