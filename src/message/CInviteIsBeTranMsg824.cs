/*
 * Protobuf-net contract with two required integers; isTran is declared as an int, not a bool.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInviteIsBeTranMsg824")]
  public partial class CInviteIsBeTranMsg824 : global::ProtoBuf.IExtensible
  {
    public CInviteIsBeTranMsg824() {}
    
    /// <summary>
    /// As an int, isTran accepts any value, not just 0 and 1; isTran 1 with roleId 4 encodes as 08
    /// 01 10 04.
    /// </summary>
    private int _isTran;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isTran", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isTran
    {
      get { return _isTran; }
      set { _isTran = value; }
    }
    /// <summary>
    /// Required, so roleId is written even at 0.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
