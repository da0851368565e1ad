/*
 * Describes one ranking row as a protobuf-net contract: an optional nested Avatar message, an
 * optional string and six required integers, one of them 64-bit. The required members are always
 * written. The optional ones are left out while they still hold their initial value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SeizeFlagRankInfo")]
  public partial class SeizeFlagRankInfo : global::ProtoBuf.IExtensible
  {
    public SeizeFlagRankInfo() {}
    
    /// <summary>
    /// Starts as null and is not required, so a null avatar is skipped when writing; readers must
    /// check for null before use.
    /// </summary>
    private Avatar _avatar = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private int _campId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _killNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killNum
    {
      get { return _killNum; }
      set { _killNum = value; }
    }
    /// <summary>
    /// The initial value matches the DefaultValue attribute, so an equal value is not written, and
    /// an absent field reads back the same.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Held as long and sent as a 64-bit varint, so values beyond the int range survive; a negative
    /// value costs ten bytes on the wire.
    /// </summary>
    private long _point;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long point
    {
      get { return _point; }
      set { _point = value; }
    }
    private int _power;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
