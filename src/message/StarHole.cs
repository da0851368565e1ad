/*
 * Describes one slot as a protobuf-net contract with four required integers and two required flags
 * at tags 1 to 6, all written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"StarHole")]
  public partial class StarHole : global::ProtoBuf.IExtensible
  {
    public StarHole() {}
    
    private int _currType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currType
    {
      get { return _currType; }
      set { _currType = value; }
    }
    /// <summary>
    /// Stored separately from level; this type derives neither value from the other.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Tag 3 uses key byte 0x18, and an index of 0 is written as 0x18 0x00.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// The default format for bool writes a varint 0 or 1 under tag byte 0x28; false is still sent
    /// because the member is required.
    /// </summary>
    private bool _treasure;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool treasure
    {
      get { return _treasure; }
      set { _treasure = value; }
    }
    /// <summary>
    /// Nothing in this type ties this flag to treasure, level or the other members.
    /// </summary>
    private bool _unlocked;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"unlocked", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool unlocked
    {
      get { return _unlocked; }
      set { _unlocked = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
