/*
 * Describes a protobuf-net message of four required integers that the serializer reads and writes
 * as fields 1 to 4. Every field is emitted on each write, so an all-zero instance still produces
 * eight bytes: a one-byte tag and a one-byte zero for each field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CreateTeamInfo")]
  public partial class CreateTeamInfo : global::ProtoBuf.IExtensible
  {
    public CreateTeamInfo() {}
    
    /// <summary>
    /// Field numbers, not property order or names, decide the wire layout. Changing a number breaks
    /// compatibility with data already written.
    /// </summary>
    private int _difficulty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    private int _teamId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    private int _teamNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"teamNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamNum
    {
      get { return _teamNum; }
      set { _teamNum = value; }
    }
    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
