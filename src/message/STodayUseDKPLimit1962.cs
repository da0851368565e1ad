/*
 * Carries one required integer, surplusValue, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STodayUseDKPLimit1962")]
  public partial class STodayUseDKPLimit1962 : global::ProtoBuf.IExtensible
  {
    public STodayUseDKPLimit1962() {}
    
    private int _surplusValue;
    /// <summary>
    /// Written even when 0, because the field is required. TwosComplement encoding means a negative
    /// value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"surplusValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusValue
    {
      get { return _surplusValue; }
      set { _surplusValue = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
