/*
 * Carries camp, cargo, item index, order model and role data as a protobuf-net message. There are
 * seven required integer fields and an optional roleName string. The integers are written on every
 * serialization, even when zero, while roleName is skipped while it equals "". Unknown fields are
 * kept in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AdvenTureSupportForHelpInfo")]
  public partial class AdvenTureSupportForHelpInfo : global::ProtoBuf.IExtensible
  {
    public AdvenTureSupportForHelpInfo() {}
    
    private int _campId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int campId
    {
      get { return _campId; }
      set { _campId = value; }
    }
    private int _cargoId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cargoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cargoId
    {
      get { return _cargoId; }
      set { _cargoId = value; }
    }
    /// <summary>
    /// Wire identity is field number 3. The Name value matters only to name-based tooling, so
    /// renaming the property leaves the binary encoding unchanged.
    /// </summary>
    private int _itemIdex;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemIdex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemIdex
    {
      get { return _itemIdex; }
      set { _itemIdex = value; }
    }
    private int _orderModelId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"orderModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int orderModelId
    {
      get { return _orderModelId; }
      set { _orderModelId = value; }
    }
    /// <summary>
    /// roleCarrer and roleSex are plain integers on the wire, and this class defines no mapping
    /// from them to named values.
    /// </summary>
    private int _roleCarrer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleCarrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleCarrer
    {
      get { return _roleCarrer; }
      set { _roleCarrer = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Field 7 is the only optional member; a name of "" produces no bytes at all.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _roleSex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"roleSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleSex
    {
      get { return _roleSex; }
      set { _roleSex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
