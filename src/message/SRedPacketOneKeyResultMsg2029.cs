/*
 * Returns a repeated list of grabIds strings, a required operation int and a required boolean
 * result, as fields 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRedPacketOneKeyResultMsg2029")]
  public partial class SRedPacketOneKeyResultMsg2029 : global::ProtoBuf.IExtensible
  {
    public SRedPacketOneKeyResultMsg2029() {}
    
    /// <summary>
    /// Each string is written as its own length-prefixed entry. An empty list writes nothing and
    /// reads back as empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _grabIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"grabIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> grabIds
    {
      get { return _grabIds; }
    }
  
    /// <summary>
    /// Its values are not fixed in this class. Because it is required, it is written even at 0.
    /// </summary>
    private int _operation;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operation
    {
      get { return _operation; }
      set { _operation = value; }
    }
    /// <summary>
    /// Sent on every serialize, including when it is false.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
