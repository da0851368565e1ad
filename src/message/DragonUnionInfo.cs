/*
 * Summarizes a union: power, member count, level, id, icon and color ids, and an optional name,
 * leader name and icon mark name, each bound to a fixed tag from 1 to 9. The six integers are
 * required and always encoded, and the three strings are optional and omitted while "". The source
 * order matches the tag order, but the serializer depends only on the tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonUnionInfo")]
  public partial class DragonUnionInfo : global::ProtoBuf.IExtensible
  {
    public DragonUnionInfo() {}
    
    /// <summary>
    /// unionPower is an int, so it cannot hold values above 2147483647. Values from 268435456
    /// upward need a five-byte varint.
    /// </summary>
    private int _unionPower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionPower
    {
      get { return _unionPower; }
      set { _unionPower = value; }
    }
    private int _unionNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionNum
    {
      get { return _unionNum; }
      set { _unionNum = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    private int _unionLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"unionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionLevel
    {
      get { return _unionLevel; }
      set { _unionLevel = value; }
    }
    private string _unionLeaderName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unionLeaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionLeaderName
    {
      get { return _unionLeaderName; }
      set { _unionLeaderName = value; }
    }
    /// <summary>
    /// A reader matches this field by tag 6, not by its position in the class, so moving the
    /// declaration changes nothing on the wire.
    /// </summary>
    private int _unionId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Like the other two strings, this is optional. An empty iconMarkName is not written and reads
    /// back as the "" initializer.
    /// </summary>
    private string _iconMarkName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iconMarkName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string iconMarkName
    {
      get { return _iconMarkName; }
      set { _iconMarkName = value; }
    }
    private int _iconId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"iconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int iconId
    {
      get { return _iconId; }
      set { _iconId = value; }
    }
    /// <summary>
    /// Because it is required, a colorId of 0 is still written as tag 9.
    /// </summary>
    private int _colorId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"colorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int colorId
    {
      get { return _colorId; }
      set { _colorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
