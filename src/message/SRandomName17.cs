/*
 * Carries an optional name string as field 1, with an extension store for undeclared fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRandomName17")]
  public partial class SRandomName17 : global::ProtoBuf.IExtensible
  {
    public SRandomName17() {}
    
    /// <summary>
    /// Starts as an empty string rather than null. With DefaultValue("") set, a value equal to that
    /// default is skipped on write, so an unset name and an explicitly empty one read back the
    /// same.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
