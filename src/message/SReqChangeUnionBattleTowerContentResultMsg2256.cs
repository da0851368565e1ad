/*
 * Pairs an optional string content with a required result integer as a protobuf-net contract under
 * tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqChangeUnionBattleTowerContentResultMsg2256")]
  public partial class SReqChangeUnionBattleTowerContentResultMsg2256 : global::ProtoBuf.IExtensible
  {
    public SReqChangeUnionBattleTowerContentResultMsg2256() {}
    
    /// <summary>
    /// The initializer and DefaultValue attribute agree, so protobuf-net skips writing a value
    /// equal to that default and a reader that sees no tag 1 ends up with the same value; changing
    /// one without the other would break that match.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
