/*
 * Returns two required ints, code and supplyIndex, at tags 1 and 2. Both are written even at zero,
 * so an index of 0 is distinguishable on the wire from a missing field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseSeizeFlagSupplyResult2786")]
  public partial class SUseSeizeFlagSupplyResult2786 : global::ProtoBuf.IExtensible
  {
    public SUseSeizeFlagSupplyResult2786() {}
    
    private int _code;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int code
    {
      get { return _code; }
      set { _code = value; }
    }
    private int _supplyIndex;
    /// <summary>
    /// Nothing bounds this index; any int value, including a negative one, is accepted as received.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"supplyIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int supplyIndex
    {
      get { return _supplyIndex; }
      set { _supplyIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
