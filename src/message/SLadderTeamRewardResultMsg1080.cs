/*
 * Carries a required boolean and a required integer as protobuf fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLadderTeamRewardResultMsg1080")]
  public partial class SLadderTeamRewardResultMsg1080 : global::ProtoBuf.IExtensible
  {
    public SLadderTeamRewardResultMsg1080() {}
    
    /// <summary>
    /// With both fields required, the smallest encoding is four bytes: a tag and a value for false
    /// and for 0.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Renumbering tag 2 would break agreement with the peer.
    /// </summary>
    private int _smallLadderId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"smallLadderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
