/*
 * Carries a repeated list of PersonalDungeonGradeInfo entries as protobuf field 1. protobuf-net
 * fills the list in place when reading, and fields this contract does not declare are kept in an
 * extension object so they survive a read and rewrite.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPersonalDungeonMainInfoMsg20026")]
  public partial class SPersonalDungeonMainInfoMsg20026 : global::ProtoBuf.IExtensible
  {
    public SPersonalDungeonMainInfoMsg20026() {}
    
    /// <summary>
    /// Readonly and getter-only, so callers add to this list instead of replacing it. An empty list
    /// writes nothing, so an empty list and an absent field read back the same.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PersonalDungeonGradeInfo> _infoList = new global::System.Collections.Generic.List<PersonalDungeonGradeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PersonalDungeonGradeInfo> infoList
    {
      get { return _infoList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
