/*
 * Protobuf-net request contract with one int, groupRankType, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestPVPLadderRanksMsg2543")]
  public partial class CRequestPVPLadderRanksMsg2543 : global::ProtoBuf.IExtensible
  {
    public CRequestPVPLadderRanksMsg2543() {}
    
    private int _groupRankType;
    /// <summary>
    /// Required, so it is written on every serialization even when 0. It is varint-encoded: values
    /// 0 to 127 take one byte, negatives take ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"groupRankType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupRankType
    {
      get { return _groupRankType; }
      set { _groupRankType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
