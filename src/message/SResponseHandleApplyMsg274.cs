/*
 * Carries a repeated list of ints as field 1. The member is not marked packed, so each int is
 * written as a varint under its own tag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseHandleApplyMsg274")]
  public partial class SResponseHandleApplyMsg274 : global::ProtoBuf.IExtensible
  {
    public SResponseHandleApplyMsg274() {}
    
    /// <summary>
    /// For example, ids 5 and 300 encode as a tag, 5, another tag, then the two-byte varint for
    /// 300. Duplicate ids are kept as separate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _roleId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> roleId
    {
      get { return _roleId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
