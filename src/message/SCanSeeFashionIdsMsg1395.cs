/*
 * Carries two lists of integer ids, one for fashions and one for weapons.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCanSeeFashionIdsMsg1395")]
  public partial class SCanSeeFashionIdsMsg1395 : global::ProtoBuf.IExtensible
  {
    public SCanSeeFashionIdsMsg1395() {}
    
    /// <summary>
    /// The readonly list is created up front, so it is never null. Each id is written with its own
    /// tag as an unpacked varint.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _fashionIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"fashionIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> fashionIds
    {
      get { return _fashionIds; }
    }
  
    /// <summary>
    /// Independent of fashionIds: nothing here ties the two lists by length or by index.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _weaponIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"weaponIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> weaponIds
    {
      get { return _weaponIds; }
    }
  
    /// <summary>
    /// Unrecognised fields are kept here so they survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
