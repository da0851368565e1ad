/*
 * Protobuf-net contract with six fields: two optional strings, commandStr at tag 1 and note at tag
 * 3, and four required ints, money, num, redPacketType and type, at tags 2, 4, 5 and 6. The
 * strings are left out of the payload when they equal their empty default, while each int is
 * written even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSendOutRedPacketMsg991")]
  public partial class CSendOutRedPacketMsg991 : global::ProtoBuf.IExtensible
  {
    public CSendOutRedPacketMsg991() {}
    
    private string _commandStr = "";
    /// <summary>
    /// The tag numbers follow the alphabetical order of the properties, so adding a member means
    /// picking a new unused tag rather than inserting one and shifting the rest.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"commandStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string commandStr
    {
      get { return _commandStr; }
      set { _commandStr = value; }
    }
    private int _money;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    private string _note = "";
    /// <summary>
    /// Like commandStr, note is dropped when it is empty, so a receiver cannot tell an empty note
    /// from an unset one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"note", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string note
    {
      get { return _note; }
      set { _note = value; }
    }
    private int _num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _redPacketType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"redPacketType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int redPacketType
    {
      get { return _redPacketType; }
      set { _redPacketType = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
