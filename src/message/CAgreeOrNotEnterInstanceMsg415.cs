/*
 * Protobuf-net contract pairing a required int32 matchType at tag 1 with a required bool result at
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAgreeOrNotEnterInstanceMsg415")]
  public partial class CAgreeOrNotEnterInstanceMsg415 : global::ProtoBuf.IExtensible
  {
    public CAgreeOrNotEnterInstanceMsg415() {}
    
    private int _matchType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"matchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int matchType
    {
      get { return _matchType; }
      set { _matchType = value; }
    }
    /// <summary>
    /// result is required, so false is still written explicitly as tag 2 with value 0 rather than
    /// omitted from the payload.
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
