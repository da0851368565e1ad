/*
 * Scene-entry response as a protobuf-net contract: five ints and a bool are marked required and so
 * are always written, while the position message and the text string are optional. A decoded
 * instance leaves position null when tag 4 is absent and txt empty when tag 7 is absent, so
 * readers must check position before use.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseRoleEnterSceneMsg15")]
  public partial class SResponseRoleEnterSceneMsg15 : global::ProtoBuf.IExtensible
  {
    public SResponseRoleEnterSceneMsg15() {}
    
    private int _errMsgId;
    /// <summary>
    /// Plain varint encoding; a negative code costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errMsgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errMsgId
    {
      get { return _errMsgId; }
      set { _errMsgId = value; }
    }
    private int _loadingId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"loadingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loadingId
    {
      get { return _loadingId; }
      set { _loadingId = value; }
    }
    private int _mapId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mapId
    {
      get { return _mapId; }
      set { _mapId = value; }
    }
    /// <summary>
    /// Starts null and stays null unless tag 4 is present; with IsRequired false, a null value is
    /// simply not written.
    /// </summary>
    private Vector2Msg _position = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg position
    {
      get { return _position; }
      set { _position = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private bool _success;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private string _txt = "";
    /// <summary>
    /// An empty string equals the declared default and is skipped on write.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"txt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string txt
    {
      get { return _txt; }
      set { _txt = value; }
    }
    /// <summary>
    /// Tags read during decoding that match no member land here and are written back out on
    /// re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
