/*
 * Wraps one optional AdvenTureSupportOrder under tag 1. A null order is omitted on write and stays
 * null when the reader finds no tag 1, so handlers must null-check it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAdventureSupportOrderInfo998")]
  public partial class SAdventureSupportOrderInfo998 : global::ProtoBuf.IExtensible
  {
    public SAdventureSupportOrderInfo998() {}
    
    private AdvenTureSupportOrder _order = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AdvenTureSupportOrder order
    {
      get { return _order; }
      set { _order = value; }
    }
    /// <summary>
    /// Created lazily by the extension helper.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
