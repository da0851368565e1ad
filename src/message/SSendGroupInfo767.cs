/*
 * Combines a repeated DragonGroupMember list at tag 1, a required int resultCode at tag 2 and an
 * optional SendGroupSimpleInfo at tag 3. Only resultCode is certain to be on the wire; the list
 * may be empty and simpleInfo may be null after decoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendGroupInfo767")]
  public partial class SSendGroupInfo767 : global::ProtoBuf.IExtensible
  {
    public SSendGroupInfo767() {}
    
    private readonly global::System.Collections.Generic.List<DragonGroupMember> _groupMember = new global::System.Collections.Generic.List<DragonGroupMember>();
    [global::ProtoBuf.ProtoMember(1, Name=@"groupMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupMember> groupMember
    {
      get { return _groupMember; }
    }
  
    /// <summary>
    /// Always written, even when 0; nothing in this class limits which values it may hold.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    /// <summary>
    /// Defaults to null and stays null when tag 3 is absent, so readers must check before use.
    /// </summary>
    private SendGroupSimpleInfo _simpleInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"simpleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SendGroupSimpleInfo simpleInfo
    {
      get { return _simpleInfo; }
      set { _simpleInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
