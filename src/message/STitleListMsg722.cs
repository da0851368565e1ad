/*
 * Carries two repeated fields, a list of integer titleCanShowId values and a list of TitleInfo
 * entries. Either list may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STitleListMsg722")]
  public partial class STitleListMsg722 : global::ProtoBuf.IExtensible
  {
    public STitleListMsg722() {}
    
    private readonly global::System.Collections.Generic.List<int> _titleCanShowId = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The integers are encoded as varints. No packed option is set, so each element is written
    /// with its own tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"titleCanShowId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> titleCanShowId
    {
      get { return _titleCanShowId; }
    }
  
    /// <summary>
    /// Under tag 2. Deserialized entries are appended to this readonly list, so the getter never
    /// returns null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TitleInfo> _titleInfo = new global::System.Collections.Generic.List<TitleInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"titleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TitleInfo> titleInfo
    {
      get { return _titleInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
