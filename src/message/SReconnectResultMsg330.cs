/*
 * Reports a reconnect outcome as three required fields: a changeScene flag, an errMsgId and an int
 * result, numbered 1 to 3. All three are written even when they hold default values.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReconnectResultMsg330")]
  public partial class SReconnectResultMsg330 : global::ProtoBuf.IExtensible
  {
    public SReconnectResultMsg330() {}
    
    /// <summary>
    /// Always written, so false reaches the reader as a value that was sent.
    /// </summary>
    private bool _changeScene;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"changeScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool changeScene
    {
      get { return _changeScene; }
      set { _changeScene = value; }
    }
    /// <summary>
    /// Neither this id nor result is interpreted in this class. Both are plain varints, so a
    /// negative value takes ten bytes.
    /// </summary>
    private int _errMsgId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"errMsgId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errMsgId
    {
      get { return _errMsgId; }
      set { _errMsgId = value; }
    }
    /// <summary>
    /// An int rather than a bool, so it can carry more than two outcomes. Their meanings are not
    /// defined in this class.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
