/*
 * Carries two required integers, countDown and type. Both are written even when they are 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STeamInviteMsg431")]
  public partial class STeamInviteMsg431 : global::ProtoBuf.IExtensible
  {
    public STeamInviteMsg431() {}
    
    private int _countDown;
    /// <summary>
    /// Encoded as a signed varint. Values from 0 to 127 take one byte, and negatives take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDown
    {
      get { return _countDown; }
      set { _countDown = value; }
    }
    private int _type;
    /// <summary>
    /// type has tag 2. That tag, not the declaration order, links it to the peer's field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
