/*
 * Protobuf-net contract with a single required int, lastSec, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDemonTowerCountdown1142")]
  public partial class SDemonTowerCountdown1142 : global::ProtoBuf.IExtensible
  {
    public SDemonTowerCountdown1142() {}
    
    /// <summary>
    /// TwosComplement uses a plain varint, so a negative lastSec costs ten bytes. A value of 0
    /// still costs one byte plus its key, because the field is required.
    /// </summary>
    private int _lastSec;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lastSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastSec
    {
      get { return _lastSec; }
      set { _lastSec = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
