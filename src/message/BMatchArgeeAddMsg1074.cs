/*
 * Sends two required ints in a protobuf-net contract: agreeRoleId under tag 1 and argeeNum under
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BMatchArgeeAddMsg1074")]
  public partial class BMatchArgeeAddMsg1074 : global::ProtoBuf.IExtensible
  {
    public BMatchArgeeAddMsg1074() {}
    
    private int _agreeRoleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agreeRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int agreeRoleId
    {
      get { return _agreeRoleId; }
      set { _agreeRoleId = value; }
    }
    private int _argeeNum;
    /// <summary>
    /// argeeNum is a bare int with no bounds in the contract; values up to 127 fit in one varint
    /// byte, while 128 needs two (0x80 0x01).
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"argeeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int argeeNum
    {
      get { return _argeeNum; }
      set { _argeeNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
