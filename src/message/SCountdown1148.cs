/*
 * Defines a protobuf-net contract with a required int ctype under tag 1 and a required float
 * lastSec under tag 2, plus an extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCountdown1148")]
  public partial class SCountdown1148 : global::ProtoBuf.IExtensible
  {
    public SCountdown1148() {}
    
    private int _ctype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ctype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ctype
    {
      get { return _ctype; }
      set { _ctype = value; }
    }
    private float _lastSec;
    /// <summary>
    /// FixedSize writes the float as 4 little-endian bytes after key 0x15, so lastSec always costs
    /// 5 bytes whatever its value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastSec", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float lastSec
    {
      get { return _lastSec; }
      set { _lastSec = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
