/*
 * Carries two repeated integer lists, newMedal as field 1 and sellMedal as field 2. Each is
 * created at construction and has no setter, so protobuf-net adds decoded values in place. Neither
 * attribute sets IsPacked, so each element is written with its own tag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenMedalChestMsg1324")]
  public partial class SOpenMedalChestMsg1324 : global::ProtoBuf.IExtensible
  {
    public SOpenMedalChestMsg1324() {}
    
    /// <summary>
    /// Duplicates are kept as received, because the list does no de-duplication.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _newMedal = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"newMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> newMedal
    {
      get { return _newMedal; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _sellMedal = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"sellMedal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> sellMedal
    {
      get { return _sellMedal; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
