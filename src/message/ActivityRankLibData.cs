/*
 * One rank detail entry as a protobuf-net message, held in ActivityRankRewardData.libData. It has
 * a required id plus optional detail and reward strings, which are skipped on write while they
 * equal "". Unknown fields are kept in extensionObject for round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityRankLibData")]
  public partial class ActivityRankLibData : global::ProtoBuf.IExtensible
  {
    public ActivityRankLibData() {}
    
    /// <summary>
    /// Field 1 is always written. Under TwosComplement a negative id becomes a ten-byte varint,
    /// while 300 takes two bytes.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _detail = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"detail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string detail
    {
      get { return _detail; }
      set { _detail = value; }
    }
    private string _reward = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
