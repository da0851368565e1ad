/*
 * Holds a list of ElementStone entries under tag 1, together with a required type under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ElementStoneGroup")]
  public partial class ElementStoneGroup : global::ProtoBuf.IExtensible
  {
    public ElementStoneGroup() {}
    
    /// <summary>
    /// The list is never replaced, and decoding appends into it. A group with no stones sends only
    /// tag 2 and reads back with an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ElementStone> _stone = new global::System.Collections.Generic.List<ElementStone>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stone", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ElementStone> stone
    {
      get { return _stone; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
