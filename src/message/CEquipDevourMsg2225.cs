/*
 * Sends one optional string id plus a repeated list of string ids. The list has no setter, so
 * callers add to it directly.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipDevourMsg2225")]
  public partial class CEquipDevourMsg2225 : global::ProtoBuf.IExtensible
  {
    public CEquipDevourMsg2225() {}
    
    /// <summary>
    /// Each string is written as its own tag 1 record, so order is kept and duplicates are sent as
    /// separate entries. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _devourEquipId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"devourEquipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> devourEquipId
    {
      get { return _devourEquipId; }
    }
  
    /// <summary>
    /// This is skipped on the wire when it is empty, because its declared default is "".
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
