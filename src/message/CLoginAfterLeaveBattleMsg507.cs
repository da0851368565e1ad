/*
 * A protobuf-net contract with two optional string fields, pwd and usr, around a required int,
 * roleId. The strings can be left out, and the int is always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLoginAfterLeaveBattleMsg507")]
  public partial class CLoginAfterLeaveBattleMsg507 : global::ProtoBuf.IExtensible
  {
    public CLoginAfterLeaveBattleMsg507() {}
    
    /// <summary>
    /// Empty string is the declared default, so an empty pwd is left out of the stream. It then
    /// reads back as "" from this initializer.
    /// </summary>
    private string _pwd = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pwd
    {
      get { return _pwd; }
      set { _pwd = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// usr follows the same default rule as pwd: it is field 3 and is omitted when empty.
    /// </summary>
    private string _usr = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"usr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string usr
    {
      get { return _usr; }
      set { _usr = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
