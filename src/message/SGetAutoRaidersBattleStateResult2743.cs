/*
 * Carries a single required integer, code, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetAutoRaidersBattleStateResult2743")]
  public partial class SGetAutoRaidersBattleStateResult2743 : global::ProtoBuf.IExtensible
  {
    public SGetAutoRaidersBattleStateResult2743() {}
    
    /// <summary>
    /// Written as a plain varint even when 0; a negative code costs ten bytes, since TwosComplement
    /// does not zigzag-encode.
    /// </summary>
    private int _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Unknown-field store for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
