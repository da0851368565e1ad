/*
 * Carries a boolean and an integer as required protobuf fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceTokenInfoMsg1334")]
  public partial class SInstanceTokenInfoMsg1334 : global::ProtoBuf.IExtensible
  {
    public SInstanceTokenInfoMsg1334() {}
    
    /// <summary>
    /// false is written explicitly because of IsRequired, not omitted as a default.
    /// </summary>
    private bool _canGet;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canGet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool canGet
    {
      get { return _canGet; }
      set { _canGet = value; }
    }
    /// <summary>
    /// Written as a plain varint, so a negative value costs ten bytes where 300, for example, costs
    /// two.
    /// </summary>
    private int _surplusTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
