/*
 * Defines a protobuf-net message of three required ints, day, goalsType and id, at tags 1, 2 and
 * 3; all three are written on each serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuySevenGoalGiftPackageMsg1389")]
  public partial class CBuySevenGoalGiftPackageMsg1389 : global::ProtoBuf.IExtensible
  {
    public CBuySevenGoalGiftPackageMsg1389() {}
    
    /// <summary>
    /// Tag 1 as a TwosComplement varint; values from 0 to 127 fit in one byte, so a day of 7
    /// encodes as 08 07.
    /// </summary>
    private int _day;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int day
    {
      get { return _day; }
      set { _day = value; }
    }
    private int _goalsType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goalsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goalsType
    {
      get { return _goalsType; }
      set { _goalsType = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// GetExtensionObject creates this on demand when createIfMissing is true; it stays null while
    /// no unknown field has been read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
