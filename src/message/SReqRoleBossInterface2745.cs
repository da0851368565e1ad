/*
 * Carries a required num integer and a repeated list of RoleBossInfo entries as a protobuf-net
 * contract under tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqRoleBossInterface2745")]
  public partial class SReqRoleBossInterface2745 : global::ProtoBuf.IExtensible
  {
    public SReqRoleBossInterface2745() {}
    
    private int _num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// The readonly list is filled by protobuf-net appending one RoleBossInfo per tag-2 entry read;
    /// num is a separate field, and nothing in this class keeps it equal to the list's count.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoleBossInfo> _roleBossInfos = new global::System.Collections.Generic.List<RoleBossInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"roleBossInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleBossInfo> roleBossInfos
    {
      get { return _roleBossInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
