/*
 * Combines two required integers, an optional name and a repeated list of nested color entries
 * into one protobuf-net message. The list property has no setter, so callers fill it in place, and
 * deserialization appends into that same instance.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCreateRoleMsg12")]
  public partial class CCreateRoleMsg12 : global::ProtoBuf.IExtensible
  {
    public CCreateRoleMsg12() {}
    
    private int _careerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int careerId
    {
      get { return _careerId; }
      set { _careerId = value; }
    }
    /// <summary>
    /// This is initialized to empty and marked DefaultValue(""), so protobuf-net omits the name
    /// when it is empty, and a receiver reads back the default "".
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// This list is readonly and never null. Each entry is written as its own tag 3 submessage, and
    /// an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NewColorInfo> _newColorInfo = new global::System.Collections.Generic.List<NewColorInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"newColorInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NewColorInfo> newColorInfo
    {
      get { return _newColorInfo; }
    }
  
    /// <summary>
    /// This field is required, so a sex value of 0 is still sent, as 0x20 0x00.
    /// </summary>
    private int _sex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
