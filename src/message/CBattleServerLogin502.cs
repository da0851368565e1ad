/*
 * Contract sending a required int roleId on tag 1 and an optional string strparams on tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBattleServerLogin502")]
  public partial class CBattleServerLogin502 : global::ProtoBuf.IExtensible
  {
    public CBattleServerLogin502() {}
    
    private int _roleId;
    /// <summary>
    /// Always written, even at 0; roleId 10 gives 08 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Empty by default and then not written at all, so roleId 10 with no strparams encodes as just
    /// 08 0A; "ab" adds 12 02 61 62.
    /// </summary>
    private string _strparams = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"strparams", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strparams
    {
      get { return _strparams; }
      set { _strparams = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
