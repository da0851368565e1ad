/*
 * Defines a protobuf-net contract with a required int helpId under tag 1 and a required int
 * resultCode under tag 2, both written even when 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCreateMonthCardHelpResultMsg2697")]
  public partial class SCreateMonthCardHelpResultMsg2697 : global::ProtoBuf.IExtensible
  {
    public SCreateMonthCardHelpResultMsg2697() {}
    
    private int _helpId;
    /// <summary>
    /// A varint under key 0x08, so a helpId of 200 takes the two bytes 0xC8 0x01 and a negative id
    /// takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"helpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int helpId
    {
      get { return _helpId; }
      set { _helpId = value; }
    }
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
