/*
 * Holds one capture record as a protobuf-net contract: two nested DragonUnionInfo messages and ten
 * int values, each a plain get/set over a backing field with no checks. The serializer matches
 * members by their tag numbers 1 to 12, not by declaration order or property name, so the tags
 * define the wire layout, and renumbering one breaks exchange with any peer built on the old
 * numbers. Fields the contract does not know are kept in the extension object, so they survive a
 * read followed by a write.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionDragonCaptureInfo")]
  public partial class UnionDragonCaptureInfo : global::ProtoBuf.IExtensible
  {
    public UnionDragonCaptureInfo() {}
    
    /// <summary>
    /// Null means the nested message is absent, and protobuf-net then writes nothing for tag 1.
    /// Readers must check for null before touching its members, since a message without tag 1
    /// leaves this null.
    /// </summary>
    private DragonUnionInfo _attackUnionInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attackUnionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonUnionInfo attackUnionInfo
    {
      get { return _attackUnionInfo; }
      set { _attackUnionInfo = value; }
    }
    private int _captureId;
    /// <summary>
    /// With IsRequired = true, protobuf-net writes this value even when it is 0. TwosComplement
    /// stores it as a plain varint, so a negative value costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId
    {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// Handled the same way as attackUnionInfo: tag 3 is written only when this is non-null.
    /// </summary>
    private DragonUnionInfo _captureUnionInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"captureUnionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonUnionInfo captureUnionInfo
    {
      get { return _captureUnionInfo; }
      set { _captureUnionInfo = value; }
    }
    private int _currBattleNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currBattleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currBattleNum
    {
      get { return _currBattleNum; }
      set { _currBattleNum = value; }
    }
    private int _currBoom;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currBoom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currBoom
    {
      get { return _currBoom; }
      set { _currBoom = value; }
    }
    private int _currEnterCaptureNum;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"currEnterCaptureNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currEnterCaptureNum
    {
      get { return _currEnterCaptureNum; }
      set { _currEnterCaptureNum = value; }
    }
    private int _currMoney;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"currMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currMoney
    {
      get { return _currMoney; }
      set { _currMoney = value; }
    }
    /// <summary>
    /// This is an int on the wire rather than a bool, so any number can arrive here, not just 0 and
    /// 1.
    /// </summary>
    private int _isSignMoney;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"isSignMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isSignMoney
    {
      get { return _isSignMoney; }
      set { _isSignMoney = value; }
    }
    private int _selectEnterCanReward;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"selectEnterCanReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int selectEnterCanReward
    {
      get { return _selectEnterCanReward; }
      set { _selectEnterCanReward = value; }
    }
    private int _signAllMoney;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"signAllMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signAllMoney
    {
      get { return _signAllMoney; }
      set { _signAllMoney = value; }
    }
    private int _signMoney;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"signMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signMoney
    {
      get { return _signMoney; }
      set { _signMoney = value; }
    }
    /// <summary>
    /// No enum or range check applies, so any value the peer sends is stored as is.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Created lazily to hold unknown fields met while deserializing. GetExtensionObject builds it
    /// only when createIfMissing is true; otherwise it returns the current value, which may be
    /// null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
