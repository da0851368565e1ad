/*
 * Defines a protobuf-net message with a required string, equipId, and a required bool, result, as
 * fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMountEquipCombineResultMsg732")]
  public partial class SMountEquipCombineResultMsg732 : global::ProtoBuf.IExtensible
  {
    public SMountEquipCombineResultMsg732() {}
    
    /// <summary>
    /// Unlike the optional strings in the other messages, this field has no initializer, so it
    /// starts as null until it is assigned or read.
    /// </summary>
    private string _equipId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    /// <summary>
    /// Written as 0 or 1, even when false.
    /// </summary>
    private bool _result;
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
