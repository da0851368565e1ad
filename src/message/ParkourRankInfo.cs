/*
 * Pairs an optional name string with two required ints, ranking and sec, under tags 1 to 3 in a
 * protobuf-net message. Both ints are written on every encode, and the name is skipped when it is
 * empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ParkourRankInfo")]
  public partial class ParkourRankInfo : global::ProtoBuf.IExtensible
  {
    public ParkourRankInfo() {}
    
    private string _name = "";
    /// <summary>
    /// Tag 1 with wire type 2 gives the key 0x0A; an empty name emits no bytes at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _ranking;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ranking
    {
      get { return _ranking; }
      set { _ranking = value; }
    }
    private int _sec;
    /// <summary>
    /// Encoded as a varint, so values from 0 to 127 take one byte after the key, 128 takes two and
    /// a negative value takes 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sec
    {
      get { return _sec; }
      set { _sec = value; }
    }
    /// <summary>
    /// Stores undeclared fields so that a decode followed by an encode keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
