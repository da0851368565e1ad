/*
 * Holds one log entry as four optional strings and two required ints. Strings equal to "" are left
 * out of the message and come back as "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionTreasuryLog")]
  public partial class UnionTreasuryLog : global::ProtoBuf.IExtensible
  {
    public UnionTreasuryLog() {}
    
    /// <summary>
    /// This field is sent as an arbitrary string. Nothing in this class formats or validates it, so
    /// any substitution is done by whoever reads it.
    /// </summary>
    private string _pattern = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pattern", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pattern
    {
      get { return _pattern; }
      set { _pattern = value; }
    }
    private string _operatorName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"operatorName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string operatorName
    {
      get { return _operatorName; }
      set { _operatorName = value; }
    }
    /// <summary>
    /// The time is kept as a string rather than a number, so it is passed through as sent and is
    /// neither parsed nor compared here.
    /// </summary>
    private string _logTime = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"logTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string logTime
    {
      get { return _logTime; }
      set { _logTime = value; }
    }
    private string _itemName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"itemName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string itemName
    {
      get { return _itemName; }
      set { _itemName = value; }
    }
    /// <summary>
    /// Required at tag 5; a count of 0 is still sent.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// The property keeps the wire name DKP exactly, since the Name attribute and the property name
    /// match. It is required, so 0 is written.
    /// </summary>
    private int _DKP;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"DKP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DKP
    {
      get { return _DKP; }
      set { _DKP = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
