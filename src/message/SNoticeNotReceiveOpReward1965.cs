/*
 * Holds three required booleans as protobuf fields 1 to 3. Because IsRequired is set, each is
 * written on the wire as a varint 0 or 1, even when false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNoticeNotReceiveOpReward1965")]
  public partial class SNoticeNotReceiveOpReward1965 : global::ProtoBuf.IExtensible
  {
    public SNoticeNotReceiveOpReward1965() {}
    
    /// <summary>
    /// The wire identifies this value only by tag 1, so renaming the property leaves decoding
    /// intact, while changing the tag breaks it.
    /// </summary>
    private bool _normalOpration;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"normalOpration", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool normalOpration
    {
      get { return _normalOpration; }
      set { _normalOpration = value; }
    }
    private bool _openHeFuServerOperation;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"openHeFuServerOperation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool openHeFuServerOperation
    {
      get { return _openHeFuServerOperation; }
      set { _openHeFuServerOperation = value; }
    }
    private bool _openServerOperation;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"openServerOperation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool openServerOperation
    {
      get { return _openServerOperation; }
      set { _openServerOperation = value; }
    }
    /// <summary>
    /// Stores fields read from the wire that match none of the declared tags, so they are written
    /// back when the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
