/*
 * Protobuf-net contract with a required int32 backWingId at tag 1 and a required int32 type at tag
 * 2, serialized as varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CActivateBackWing993")]
  public partial class CActivateBackWing993 : global::ProtoBuf.IExtensible
  {
    public CActivateBackWing993() {}
    
    /// <summary>
    /// Tag numbers, not property names, identify fields on the wire, so renaming backWingId is
    /// harmless while changing its tag 1 breaks compatibility with existing data.
    /// </summary>
    private int _backWingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"backWingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int backWingId
    {
      get { return _backWingId; }
      set { _backWingId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
