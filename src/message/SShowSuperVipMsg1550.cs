/*
 * A protobuf-net contract of four optional string fields numbered 1 to 4: name, photo, q and w.
 * Each starts as an empty string and carries a matching DefaultValue, so a field left at that
 * default is not written and reads back as empty, not null, on a fresh instance.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SShowSuperVipMsg1550")]
  public partial class SShowSuperVipMsg1550 : global::ProtoBuf.IExtensible
  {
    public SShowSuperVipMsg1550() {}
    
    /// <summary>
    /// Assigning null is allowed; protobuf-net skips a null string on write, so the receiver sees
    /// the default.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _photo = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"photo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string photo
    {
      get { return _photo; }
      set { _photo = value; }
    }
    /// <summary>
    /// Fields 3 and 4 follow the same optional, default-skipping rule as name and photo.
    /// </summary>
    private string _q = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"q", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string q
    {
      get { return _q; }
      set { _q = value; }
    }
    private string _w = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"w", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string w
    {
      get { return _w; }
      set { _w = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
