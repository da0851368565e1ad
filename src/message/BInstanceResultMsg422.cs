/*
 * Reports the outcome of an instance as a required int instanceType and a required bool result in
 * a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BInstanceResultMsg422")]
  public partial class BInstanceResultMsg422 : global::ProtoBuf.IExtensible
  {
    public BInstanceResultMsg422() {}
    
    private int _instanceType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceType
    {
      get { return _instanceType; }
      set { _instanceType = value; }
    }
    private bool _result;
    /// <summary>
    /// Required, so a false result is still written as 0x10 0x00, and a reader cannot tell a flag
    /// that was never set from one set to false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
