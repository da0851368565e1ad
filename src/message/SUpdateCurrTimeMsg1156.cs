/*
 * Declares a protobuf-net contract with one required int, currTime, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCurrTimeMsg1156")]
  public partial class SUpdateCurrTimeMsg1156 : global::ProtoBuf.IExtensible
  {
    public SUpdateCurrTimeMsg1156() {}
    
    private int _currTime;
    /// <summary>
    /// TwosComplement writes currTime as an ordinary varint, so a negative value costs ten bytes;
    /// being required, zero is written too.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
