/*
 * Describes one protobuf-net message entry with two optional strings and three required integers,
 * all matched by field number. Cele5Info carries a list of these under its field 3, so changing a
 * field number here changes how those list elements are read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele5TaskInfo")]
  public partial class Cele5TaskInfo : global::ProtoBuf.IExtensible
  {
    public Cele5TaskInfo() {}
    
    /// <summary>
    /// The string starts as empty rather than null, and DefaultValue("") lets protobuf-net leave
    /// the field out while it still holds that default.
    /// </summary>
    private string _described = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"described", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string described
    {
      get { return _described; }
      set { _described = value; }
    }
    private string _link = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"link", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string link
    {
      get { return _link; }
      set { _link = value; }
    }
    private int _maxPoint;
    /// <summary>
    /// Marked required, so it is written on every serialization even when it is 0; an input without
    /// field 3 leaves the property at 0, which reads the same as a sent zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxPoint
    {
      get { return _maxPoint; }
      set { _maxPoint = value; }
    }
    private int _oncePoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"oncePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oncePoint
    {
      get { return _oncePoint; }
      set { _oncePoint = value; }
    }
    private int _sort;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    /// <summary>
    /// Holds fields with numbers not declared here, and is created only when the serializer asks
    /// with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
