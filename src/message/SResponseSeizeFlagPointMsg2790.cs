/*
 * Two-int protobuf-net response: both fields are required, so tags 1 and 2 are always written as
 * varints, even when zero, and unknown tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseSeizeFlagPointMsg2790")]
  public partial class SResponseSeizeFlagPointMsg2790 : global::ProtoBuf.IExtensible
  {
    public SResponseSeizeFlagPointMsg2790() {}
    
    private int _leftPoint;
    /// <summary>
    /// Zero is still emitted because of IsRequired; a negative value takes ten bytes under
    /// TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"leftPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftPoint
    {
      get { return _leftPoint; }
      set { _leftPoint = value; }
    }
    private int _rightPoint;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rightPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rightPoint
    {
      get { return _rightPoint; }
      set { _rightPoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
