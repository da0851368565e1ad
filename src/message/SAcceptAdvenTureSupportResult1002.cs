/*
 * Returns a resultCode with an optional AdvenTureSupportOrder in a two-field protobuf-net message;
 * resultCode is always written, while order is written only when it is set.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAcceptAdvenTureSupportResult1002")]
  public partial class SAcceptAdvenTureSupportResult1002 : global::ProtoBuf.IExtensible
  {
    public SAcceptAdvenTureSupportResult1002() {}
    
    private AdvenTureSupportOrder _order = null;
    /// <summary>
    /// A null order is left off the wire and reads back as null, so the receiver has to handle its
    /// absence before reading any of its members.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AdvenTureSupportOrder order
    {
      get { return _order; }
      set { _order = value; }
    }
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
