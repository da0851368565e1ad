/*
 * Defines a protobuf-net message of eight fields: a repeated list of int at tag 1, two optional
 * strings at tags 2 and 8, and five required ints at tags 3 to 7. The strings are skipped on the
 * wire while they equal their empty default, and the list writes one entry per element, so the
 * optional parts cost no bytes when empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChatAddMsg287")]
  public partial class CChatAddMsg287 : global::ProtoBuf.IExtensible
  {
    public CChatAddMsg287() {}
    
    /// <summary>
    /// Not marked packed, so each element is written as its own tag 1 varint, and roles 5 and 9
    /// become 08 05 08 09; decoding appends to this readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _assignRoles = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"assignRoles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> assignRoles
    {
      get { return _assignRoles; }
    }
  
    /// <summary>
    /// Empty by default and not required, so empty content sends nothing; other text is written as
    /// a length prefix followed by its UTF-8 bytes.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _ctype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ctype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ctype
    {
      get { return _ctype; }
      set { _ctype = value; }
    }
    private int _lang;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lang
    {
      get { return _lang; }
      set { _lang = value; }
    }
    /// <summary>
    /// Required, like ctype, lang, subType and toRoleId, so each of them is sent even when zero.
    /// </summary>
    private int _second;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    private int _toRoleId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"toRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int toRoleId
    {
      get { return _toRoleId; }
      set { _toRoleId = value; }
    }
    private string _url = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
