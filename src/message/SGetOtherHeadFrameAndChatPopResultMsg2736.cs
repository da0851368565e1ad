/*
 * Carries two required integers, headFrameId at tag 1 and roleId at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetOtherHeadFrameAndChatPopResultMsg2736")]
  public partial class SGetOtherHeadFrameAndChatPopResultMsg2736 : global::ProtoBuf.IExtensible
  {
    public SGetOtherHeadFrameAndChatPopResultMsg2736() {}
    
    /// <summary>
    /// Always written, including 0; the tag number, not the name, identifies it on the wire.
    /// </summary>
    private int _headFrameId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int headFrameId
    {
      get { return _headFrameId; }
      set { _headFrameId = value; }
    }
    /// <summary>
    /// Changing this tag from 2 would stop old and new encodings from matching.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Holds unknown fields for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
