/*
 * Protobuf-net response carrying a float and an int, both required and always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseSnowmanMsg2709")]
  public partial class SResponseSnowmanMsg2709 : global::ProtoBuf.IExtensible
  {
    public SResponseSnowmanMsg2709() {}
    
    private float _currPercent;
    /// <summary>
    /// FixedSize stores the float as four raw bytes rather than a varint, so every value, zero
    /// included, costs the same space.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currPercent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float currPercent
    {
      get { return _currPercent; }
      set { _currPercent = value; }
    }
    private int _currStage;
    /// <summary>
    /// TwosComplement varint; negative values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currStage
    {
      get { return _currStage; }
      set { _currStage = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
