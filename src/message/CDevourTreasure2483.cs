/*
 * Message with a required int treasureId under tag 1 and a repeated string list itemId under tag
 * 3. The list is created once with the instance, and the deserializer fills it in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDevourTreasure2483")]
  public class CDevourTreasure2483 : global::ProtoBuf.IExtensible
  {
    private int _treasureId;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    /// <summary>
    /// The property has no setter, so callers add to the existing list. An empty list puts nothing
    /// on the wire and reads back as empty, never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> itemId
    {
      get { return _itemId; }
    }
  
    private readonly global::System.Collections.Generic.List<string> _itemId = new global::System.Collections.Generic.List<string>();
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
