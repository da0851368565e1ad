/*
 * Pairs an int progress value with an int target id under tags 1 and 2 in a protobuf-net message.
 * Both are required varints written on every encode, so two values under 128 cost four bytes in
 * all.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PersonalDungeonTargetInfo")]
  public partial class PersonalDungeonTargetInfo : global::ProtoBuf.IExtensible
  {
    public PersonalDungeonTargetInfo() {}
    
    /// <summary>
    /// This is an int, unlike the float progressNum of the dungeon model and grade messages.
    /// </summary>
    private int _progressNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    private int _targetId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
