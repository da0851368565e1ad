/*
 * Carries a required bool result, three required integers titleId, type and userId, and a repeated
 * string list titleNmae, under tags 1 to 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STitleEquipMsgResult724")]
  public partial class STitleEquipMsgResult724 : global::ProtoBuf.IExtensible
  {
    public STitleEquipMsgResult724() {}
    
    private bool _result;
    /// <summary>
    /// Written as varint 0 or 1 even when false, because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _titleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    /// <summary>
    /// Repeated string field. Each element is written with its own tag 3 in list order. The list is
    /// never null, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _titleNmae = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"titleNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> titleNmae
    {
      get { return _titleNmae; }
    }
  
    private int _type;
    /// <summary>
    /// type is tag 4. It is declared between the list and userId, and that placement has no effect
    /// on encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _userId;
    /// <summary>
    /// userId is a 32-bit signed varint. A negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    /// <summary>
    /// Holds any unknown fields from the input so that writing the message again does not drop
    /// them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
