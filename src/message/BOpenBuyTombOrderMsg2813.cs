/*
 * Carries one required int, type, through protobuf-net. The field is written on every
 * serialization, even when it is zero. Any unknown fields read from the wire are kept in
 * extensionObject, so serializing the object again preserves them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BOpenBuyTombOrderMsg2813")]
  public class BOpenBuyTombOrderMsg2813 : global::ProtoBuf.IExtensible
  {
    private int _type;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
