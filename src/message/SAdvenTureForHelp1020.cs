/*
 * Pairs a required int index with a required int reultCode under tags 1 and 2. Both are always
 * written, including when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAdvenTureForHelp1020")]
  public partial class SAdvenTureForHelp1020 : global::ProtoBuf.IExtensible
  {
    public SAdvenTureForHelp1020() {}
    
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    /// <summary>
    /// The contract Name repeats the spelling reultCode, but the wire identity is tag 2, so
    /// renaming the property leaves binary encoding unchanged.
    /// </summary>
    private int _reultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reultCode
    {
      get { return _reultCode; }
      set { _reultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
