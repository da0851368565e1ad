/*
 * Carries a ranking response as a protobuf-net contract: three repeated entry lists under tags 1,
 * 5 and 10, plus scalar fields for the receiver's own standing, a refresh time and a type id.
 * protobuf-net fills an instance through the parameterless constructor. It appends decoded entries
 * to the getter-only lists and assigns scalars through their setters. Serialization reads the same
 * members back by tag. Unknown tags are kept in the extension object, so they survive a
 * decode-then-encode round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseRankListMsg648")]
  public partial class SResponseRankListMsg648 : global::ProtoBuf.IExtensible
  {
    public SResponseRankListMsg648() {}
    
    /// <summary>
    /// Readonly and created up front, so the list is never null. protobuf-net adds decoded items
    /// through the getter, so decoding into an instance that already holds items appends rather
    /// than replaces. An empty list writes nothing for tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonGroupRankData> _dragonGroupRankData = new global::System.Collections.Generic.List<DragonGroupRankData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dragonGroupRankData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupRankData> dragonGroupRankData
    {
      get { return _dragonGroupRankData; }
    }
  
    private bool _isInRank;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is false, so tag 2 is always
    /// present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isInRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isInRank
    {
      get { return _isInRank; }
      set { _isInRank = value; }
    }
    private long _nextRefTime;
    /// <summary>
    /// A long under TwosComplement is a plain varint: small non-negative values take few bytes, but
    /// any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextRefTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long nextRefTime
    {
      get { return _nextRefTime; }
      set { _nextRefTime = value; }
    }
    private int _roleRank;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleRank
    {
      get { return _roleRank; }
      set { _roleRank = value; }
    }
    private readonly global::System.Collections.Generic.List<RoleRankDataInfo> _roleRankData = new global::System.Collections.Generic.List<RoleRankDataInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"roleRankData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleRankDataInfo> roleRankData
    {
      get { return _roleRankData; }
    }
  
    private int _roleRankPara;
    /// <summary>
    /// Like the other required ints, this is written even when zero, so a zero sent on purpose and
    /// an untouched default look the same once decoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"roleRankPara", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleRankPara
    {
      get { return _roleRankPara; }
      set { _roleRankPara = value; }
    }
    private int _roleRankPara2;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"roleRankPara2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleRankPara2
    {
      get { return _roleRankPara2; }
      set { _roleRankPara2 = value; }
    }
    private int _typdId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"typdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int typdId
    {
      get { return _typdId; }
      set { _typdId = value; }
    }
    private string _unionNmae = "";
    /// <summary>
    /// IsRequired is false and DefaultValue is empty, so an empty string is not written, and a
    /// message without tag 9 decodes to empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"unionNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionNmae
    {
      get { return _unionNmae; }
      set { _unionNmae = value; }
    }
    private readonly global::System.Collections.Generic.List<UnionRankDataInfo> _unionRankData = new global::System.Collections.Generic.List<UnionRankDataInfo>();
    [global::ProtoBuf.ProtoMember(10, Name=@"unionRankData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionRankDataInfo> unionRankData
    {
      get { return _unionRankData; }
    }
  
    /// <summary>
    /// Lazily created store for fields with no matching member; GetExtensionObject with
    /// createIfMissing false can return null when no such fields were seen.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
