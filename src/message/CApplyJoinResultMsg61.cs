/*
 * Contract pairing a required bool, applayResult on tag 1, with a required int, applyRoleId on tag
 * 2; protobuf-net writes them in tag order, so true and 42 give 08 01 10 2A.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplyJoinResultMsg61")]
  public partial class CApplyJoinResultMsg61 : global::ProtoBuf.IExtensible
  {
    public CApplyJoinResultMsg61() {}
    
    private bool _applayResult;
    /// <summary>
    /// Required, so false is still sent as 08 00 rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"applayResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool applayResult
    {
      get { return _applayResult; }
      set { _applayResult = value; }
    }
    private int _applyRoleId;
    /// <summary>
    /// As TwosComplement a negative id is sign-extended to 64 bits and takes ten bytes after its
    /// tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"applyRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int applyRoleId
    {
      get { return _applyRoleId; }
      set { _applyRoleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
