/*
 * Wraps one optional nested UnionMemberInfo message in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInviteIsBeTranResultMsg804")]
  public partial class SInviteIsBeTranResultMsg804 : global::ProtoBuf.IExtensible
  {
    public SInviteIsBeTranResultMsg804() {}
    
    /// <summary>
    /// This is null by default and when the field is missing, so a receiver must test for null; a
    /// null value is not serialized.
    /// </summary>
    private UnionMemberInfo _unionMemberInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionMemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionMemberInfo unionMemberInfo
    {
      get { return _unionMemberInfo; }
      set { _unionMemberInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
