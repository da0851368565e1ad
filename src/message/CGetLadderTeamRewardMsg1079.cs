/*
 * Carries one integer, smallLadderId, as field 1 of the protobuf-net contract
 * CGetLadderTeamRewardMsg1079; wire fields that match no member go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLadderTeamRewardMsg1079")]
  public partial class CGetLadderTeamRewardMsg1079 : global::ProtoBuf.IExtensible
  {
    public CGetLadderTeamRewardMsg1079() {}
    
    /// <summary>
    /// Required, so it is written even when zero; the receiver cannot tell an unset id from an id
    /// of 0. Negative values take ten varint bytes.
    /// </summary>
    private int _smallLadderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"smallLadderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int smallLadderId
    {
      get { return _smallLadderId; }
      set { _smallLadderId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
