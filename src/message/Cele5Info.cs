/*
 * Holds one protobuf-net message made of two repeated lists and a required integer. The serializer
 * reads and writes it through the attributed properties, matching each by its field number. The
 * lists are created with the object and are only ever filled in place. Fields the contract does
 * not know are kept in the extension store, so they survive a round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele5Info")]
  public partial class Cele5Info : global::ProtoBuf.IExtensible
  {
    public Cele5Info() {}
    
    /// <summary>
    /// The field is readonly and the property has no setter, so deserialization adds each incoming
    /// field 1 element to this same list instance.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Cele5ConfigInfo> _configInfo = new global::System.Collections.Generic.List<Cele5ConfigInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"configInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cele5ConfigInfo> configInfo
    {
      get { return _configInfo; }
    }
  
    private int _currPoint;
    /// <summary>
    /// IsRequired makes the serializer write this field even when it is 0, and an input that lacks
    /// it leaves the property at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPoint
    {
      get { return _currPoint; }
      set { _currPoint = value; }
    }
    private readonly global::System.Collections.Generic.List<Cele5TaskInfo> _taskinfos = new global::System.Collections.Generic.List<Cele5TaskInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"taskinfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Cele5TaskInfo> taskinfos
    {
      get { return _taskinfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
