/*
 * Carries a repeated list of TitleInfo entries under tag 1 and a required integer type under tag
 * 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STitleOverTimeOrAddMsgResult726")]
  public partial class STitleOverTimeOrAddMsgResult726 : global::ProtoBuf.IExtensible
  {
    public STitleOverTimeOrAddMsgResult726() {}
    
    /// <summary>
    /// Empty unless tag 1 appears in the input. Entries are kept in the order they arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TitleInfo> _titleInfo = new global::System.Collections.Generic.List<TitleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"titleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TitleInfo> titleInfo
    {
      get { return _titleInfo; }
    }
  
    private int _type;
    /// <summary>
    /// Required, so type is written even when the list is empty or type is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
