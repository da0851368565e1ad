/*
 * Bundles three repeated PosLevel lists at tags 1, 2 and 3. All three share one element type, so
 * only the tag tells posLevels, soulLevels and starLevels apart on the wire; swapping tag numbers
 * would silently move data from one list into another.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendEquipPosLevelMsg729")]
  public partial class SSendEquipPosLevelMsg729 : global::ProtoBuf.IExtensible
  {
    public SSendEquipPosLevelMsg729() {}
    
    /// <summary>
    /// Readonly like its two siblings, so none of the three lists is ever null, and an empty one
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PosLevel> _posLevels = new global::System.Collections.Generic.List<PosLevel>();
    [global::ProtoBuf.ProtoMember(1, Name=@"posLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosLevel> posLevels
    {
      get { return _posLevels; }
    }
  
    private readonly global::System.Collections.Generic.List<PosLevel> _soulLevels = new global::System.Collections.Generic.List<PosLevel>();
    [global::ProtoBuf.ProtoMember(2, Name=@"soulLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosLevel> soulLevels
    {
      get { return _soulLevels; }
    }
  
    private readonly global::System.Collections.Generic.List<PosLevel> _starLevels = new global::System.Collections.Generic.List<PosLevel>();
    [global::ProtoBuf.ProtoMember(3, Name=@"starLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosLevel> starLevels
    {
      get { return _starLevels; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
