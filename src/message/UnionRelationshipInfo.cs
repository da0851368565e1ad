/*
 * Records one union's tallies, its id and its name as a protobuf-net message. The three counters
 * and the id are required ints written even when zero; the name is optional and skipped while
 * empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionRelationshipInfo")]
  public partial class UnionRelationshipInfo : global::ProtoBuf.IExtensible
  {
    public UnionRelationshipInfo() {}
    
    /// <summary>
    /// Tags 1 to 3 are plain varint counts. A negative value is not rejected and would take ten
    /// bytes to encode.
    /// </summary>
    private int _grabGoodsNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"grabGoodsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grabGoodsNum
    {
      get { return _grabGoodsNum; }
      set { _grabGoodsNum = value; }
    }
    private int _grabWarFlagNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"grabWarFlagNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grabWarFlagNum
    {
      get { return _grabWarFlagNum; }
      set { _grabWarFlagNum = value; }
    }
    private int _killUnionMemberNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"killUnionMemberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killUnionMemberNum
    {
      get { return _killUnionMemberNum; }
      set { _killUnionMemberNum = value; }
    }
    /// <summary>
    /// Required at tag 4. Two instances with the same unionId are not merged or checked here.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// This field is omitted on the wire while it equals its "" default, and reads back as "" when
    /// missing.
    /// </summary>
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
