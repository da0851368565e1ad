/*
 * Declares a protobuf-net contract whose only member is a repeated integer list, roleIds, in field
 * 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CVoiceUnionMemberUp1342")]
  public partial class CVoiceUnionMemberUp1342 : global::ProtoBuf.IExtensible
  {
    public CVoiceUnionMemberUp1342() {}
    
    /// <summary>
    /// Not packed, so each id is written with its own tag byte; for example ids 7 and 9 encode as
    /// 08 07 08 09. The list is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _roleIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> roleIds
    {
      get { return _roleIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
