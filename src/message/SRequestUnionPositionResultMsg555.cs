/*
 * Holds a single required position integer under protobuf tag 1, plus an extension store for
 * fields this contract does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRequestUnionPositionResultMsg555")]
  public partial class SRequestUnionPositionResultMsg555 : global::ProtoBuf.IExtensible
  {
    public SRequestUnionPositionResultMsg555() {}
    
    /// <summary>
    /// Required, so a position of 0 is still written rather than dropped.
    /// </summary>
    private int _position;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
