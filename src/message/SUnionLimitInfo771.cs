namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionLimitInfo771")]
  public partial class SUnionLimitInfo771 : global::ProtoBuf.IExtensible
  {
    public SUnionLimitInfo771() {}
    
    private bool _result;
    /// <summary>
    /// IsRequired makes the serializer write the field even when it is false, so the receiver
    /// always gets it as a one-byte varint after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
