/*
 * Field-less contract whose serialized body is empty; only undeclared fields captured through
 * GetExtensionObject would add bytes when it is written back out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBigBossJoinFightInfoMsg1566")]
  public partial class CBigBossJoinFightInfoMsg1566 : global::ProtoBuf.IExtensible
  {
    public CBigBossJoinFightInfoMsg1566() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
