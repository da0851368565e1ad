/*
 * Protobuf-net request contract with three required ints, activationId, activationType and
 * useType, as fields 1, 2 and 3. Each is written on every serialization, even at 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUniversalActivationMsg2816")]
  public partial class CRequestUniversalActivationMsg2816 : global::ProtoBuf.IExtensible
  {
    public CRequestUniversalActivationMsg2816() {}
    
    private int _activationId;
    /// <summary>
    /// Field numbers fix wire identity. Swapping the numbers of activationId and activationType
    /// would make peers read each value into the other member.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activationId
    {
      get { return _activationId; }
      set { _activationId = value; }
    }
    private int _activationType;
    /// <summary>
    /// Varint-encoded, so a value of 200, for example, takes two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activationType
    {
      get { return _activationType; }
      set { _activationType = value; }
    }
    private int _useType;
    /// <summary>
    /// Required like its siblings, so useType 0 is sent explicitly rather than left for the
    /// receiver to default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"useType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useType
    {
      get { return _useType; }
      set { _useType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
