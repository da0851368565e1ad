/*
 * Describes one level entry as a protobuf-net message. It has required integers id, isSpecial,
 * level and needExp, plus optional strings extraReward, reward and specialItem. The integers are
 * written even when zero, while the strings are omitted while they equal "" and come back as ""
 * when absent. Unrecognised fields are retained in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllLvIdList")]
  public partial class AllLvIdList : global::ProtoBuf.IExtensible
  {
    public AllLvIdList() {}
    
    private string _extraReward = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"extraReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string extraReward
    {
      get { return _extraReward; }
      set { _extraReward = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// isSpecial is an int, not a bool, so any value is accepted and round-trips. Changing it to
    /// bool would keep wire type 0 but decode every nonzero value as true.
    /// </summary>
    private int _isSpecial;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isSpecial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isSpecial
    {
      get { return _isSpecial; }
      set { _isSpecial = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// needExp is a 32-bit int, so it cannot hold values above 2,147,483,647. Negative values are
    /// accepted and encoded in ten bytes.
    /// </summary>
    private int _needExp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"needExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int needExp
    {
      get { return _needExp; }
      set { _needExp = value; }
    }
    private string _reward = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private string _specialItem = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"specialItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string specialItem
    {
      get { return _specialItem; }
      set { _specialItem = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
