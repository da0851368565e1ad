/*
 * Describes one piece of equipment for protobuf-net. It holds an int model id, a string equipId
 * and a brand model id. It also holds three repeated EquipItemPropInfo lists (baseProps, addProps,
 * reBuildProps), two optional ints in nullable fields, and four required ints for type, subtype,
 * quality and strengthen level. SAddEightDiagramEquipMsg2486 and
 * SPutOnOffEightDiagramEquipResultMsg2489 carry it as a nested message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EightDiagramEquipInfo")]
  public class EightDiagramEquipInfo : global::ProtoBuf.IExtensible
  {
    private int _itemModelId;
    /// <summary>
    /// equipId has no initializer and stays null until set, even though tag 2 is marked required.
    /// </summary>
    private string _equipId;
    private int _brandModelId;
    /// <summary>
    /// isBind and equipPower are int? so they can be unset, and their getters report an unset field
    /// as 0.
    /// </summary>
    private int? _isBind = default(int?);
    private int? _equipPower = default(int?);
    private int _itemType;
    private int _subType;
    private int _quality;
    private int _strengthenLevel;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"brandModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int brandModelId
    {
      get { return _brandModelId; }
      set { _brandModelId = value; }
    }
    /// <summary>
    /// The three property lists share one element type but travel under separate tags 4, 5 and 6.
    /// Moving an entry to another list changes the tag it is sent under. Each list is empty rather
    /// than null when nothing was received.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"baseProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> baseProps
    {
      get { return _baseProps; }
    }
  
    [global::ProtoBuf.ProtoMember(5, Name=@"addProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> addProps
    {
      get { return _addProps; }
    }
  
    [global::ProtoBuf.ProtoMember(6, Name=@"reBuildProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> reBuildProps
    {
      get { return _reBuildProps; }
    }
  
    /// <summary>
    /// isBind is an int, not a bool. With DefaultValue(0), a value of 0 is not written, so an unset
    /// field and 0 read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"isBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isBind
    {
      get { return _isBind ?? default(int); }
      set { _isBind = value; }
    }
    /// <summary>
    /// equipPower follows the same rule, so only non-zero values reach the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"equipPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int equipPower
    {
      get { return _equipPower ?? default(int); }
      set { _equipPower = value; }
    }
    /// <summary>
    /// Tags 9 to 12 are required and are written even when they are zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"strengthenLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int strengthenLevel
    {
      get { return _strengthenLevel; }
      set { _strengthenLevel = value; }
    }
    /// <summary>
    /// The readonly lists are created once per instance, so merging a second payload into the same
    /// object appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _baseProps = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _addProps = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _reBuildProps = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
