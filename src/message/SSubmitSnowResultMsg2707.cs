/*
 * Holds one required integer, resultCode, as a protobuf contract message. The class has no logic;
 * the serializer reads and writes the private field through the property.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSubmitSnowResultMsg2707")]
  public partial class SSubmitSnowResultMsg2707 : global::ProtoBuf.IExtensible
  {
    public SSubmitSnowResultMsg2707() {}
    
    private int _resultCode;
    /// <summary>
    /// Because the field is required, it is written even when it is 0. TwosComplement makes it a
    /// plain varint, so a negative code takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
