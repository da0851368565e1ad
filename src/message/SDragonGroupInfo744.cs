/*
 * Combines three required ints, dragonGroupState, playTrailer and position, with three optional
 * nested messages: myGroupMajorInfo, platformInfo and preparationInfo. Tags run from 1 to 6, with
 * required and optional fields interleaved. Protobuf-net writes the fields in tag order and skips
 * any nested message left null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupInfo744")]
  public partial class SDragonGroupInfo744 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupInfo744() {}
    
    private int _dragonGroupState;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dragonGroupState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dragonGroupState
    {
      get { return _dragonGroupState; }
      set { _dragonGroupState = value; }
    }
    /// <summary>
    /// The three nested-message fields start as null. A reader must check each one, because an
    /// absent tag leaves it unset.
    /// </summary>
    private MyDragonGroupMajorInfo _myGroupMajorInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myGroupMajorInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MyDragonGroupMajorInfo myGroupMajorInfo
    {
      get { return _myGroupMajorInfo; }
      set { _myGroupMajorInfo = value; }
    }
    private DragonGroupPlatformInfo _platformInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"platformInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonGroupPlatformInfo platformInfo
    {
      get { return _platformInfo; }
      set { _platformInfo = value; }
    }
    /// <summary>
    /// playTrailer is an int rather than a bool, so any value, not just 0 or 1, can travel in tag
    /// 4, which has key byte 32.
    /// </summary>
    private int _playTrailer;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playTrailer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playTrailer
    {
      get { return _playTrailer; }
      set { _playTrailer = value; }
    }
    private int _position;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    /// <summary>
    /// Tag 6 has key byte 50: 6 shifted left three, plus wire type 2 for length-delimited.
    /// </summary>
    private DragonGroupPreparationInfo _preparationInfo = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"preparationInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonGroupPreparationInfo preparationInfo
    {
      get { return _preparationInfo; }
      set { _preparationInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
