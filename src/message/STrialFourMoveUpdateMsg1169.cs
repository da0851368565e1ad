/*
 * Carries one required int, movePoint, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialFourMoveUpdateMsg1169")]
  public partial class STrialFourMoveUpdateMsg1169 : global::ProtoBuf.IExtensible
  {
    public STrialFourMoveUpdateMsg1169() {}
    
    private int _movePoint;
    /// <summary>
    /// The value is sent even when it is 0; a negative value takes ten bytes as a TwosComplement
    /// varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"movePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int movePoint
    {
      get { return _movePoint; }
      set { _movePoint = value; }
    }
    /// <summary>
    /// Stores unrecognized fields so they pass through a deserialize-then-serialize cycle.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
