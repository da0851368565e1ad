/*
 * Defines a protobuf-net contract that the ProtoBuf serializer turns to and from protocol-buffer
 * bytes, finding each member by the tag number on its ProtoMember attribute rather than by its
 * name. It nests Vector2Msg positions, PropPairMsg pairs and BuffInfo entries, and carries two
 * repeated int lists. Required scalars are written even when zero. Optional members equal to their
 * declared default are left off the wire. Tags the class does not declare are kept in the
 * extension object, so they survive a read followed by a write.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BMonsterEnterMsg28")]
  public class BMonsterEnterMsg28 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The serializer uses this parameterless constructor to create the instance before it fills in
    /// members from the stream.
    /// </summary>
    public BMonsterEnterMsg28() {}
    
    private int _id;
    /// <summary>
    /// Tag 1 is required, so it is written even at 0. TwosComplement stores it as a plain varint: 5
    /// takes one byte, but any negative id takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// This repeated member has no setter, so the reader adds each decoded PropPairMsg to this same
    /// list. Deserializing into an instance that already holds items therefore appends instead of
    /// replacing them. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.PropPairMsg> _props = new global::System.Collections.Generic.List<message.PropPairMsg>();
    [global::ProtoBuf.ProtoMember(3, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.PropPairMsg> props
    {
      get { return _props; }
    }

    /// <summary>
    /// This starts as null. Unlike bornEffectStartPos at tag 10, it is marked required, so it is
    /// not dropped as a default value.
    /// </summary>
    private message.Vector2Msg _curPos = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public message.Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }
    private float _dir = default(float);
    /// <summary>
    /// FixedSize stores the float as four bytes. Because it is optional with DefaultValue 0, a dir
    /// of exactly 0f is not written, and on read it comes back as 0f from the initialiser.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    /// <summary>
    /// Repeated BuffInfo entries, handled like props: the reader appends to the existing list, and
    /// the member is omitted when the list is empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.BuffInfo> _buffs = new global::System.Collections.Generic.List<message.BuffInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.BuffInfo> buffs
    {
      get { return _buffs; }
    }

    private int _currState;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _campId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _bornType;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"bornType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bornType
    {
      get { return _bornType; }
      set { _bornType = value; }
    }
    private message.Vector2Msg _bornEffectStartPos = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"bornEffectStartPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.Vector2Msg bornEffectStartPos
    {
      get { return _bornEffectStartPos; }
      set { _bornEffectStartPos = value; }
    }
    /// <summary>
    /// The initialiser and the DefaultValue agree, so an empty name is not sent, and a missing
    /// field reads back as an empty string rather than null.
    /// </summary>
    private string _bornActionName = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"bornActionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bornActionName
    {
      get { return _bornActionName; }
      set { _bornActionName = value; }
    }
    private int _pathEffectId = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pathEffectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pathEffectId
    {
      get { return _pathEffectId; }
      set { _pathEffectId = value; }
    }
    private int _targetId = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _randomBuffId = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// IsPacked is not set, so each element is written with its own tag-14 key. For example, three
    /// ids cost three keys plus three varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"randomBuffId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> randomBuffId
    {
      get { return _randomBuffId; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _randomSkillId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(15, Name=@"randomSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> randomSkillId
    {
      get { return _randomSkillId; }
    }
  
    private int _level;
    /// <summary>
    /// Tag 16 needs a two-byte key. The key packs tag and wire type as (16 &lt;&lt; 3) | 0 = 128,
    /// which no longer fits in one varint byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _battleRelation = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    private int _groupId = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    /// <summary>
    /// Holds fields read from the stream whose tags this class does not declare. GetExtensionObject
    /// creates it on first use only when createIfMissing is true; otherwise it may return null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
