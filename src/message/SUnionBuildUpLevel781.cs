namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionBuildUpLevel781")]
  public partial class SUnionBuildUpLevel781 : global::ProtoBuf.IExtensible
  {
    public SUnionBuildUpLevel781() {}
    
    private int _buildId;
    /// <summary>
    /// Varint encoding stores seven bits per byte, so an id of 300 takes two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buildId
    {
      get { return _buildId; }
      set { _buildId = value; }
    }
    /// <summary>
    /// The default is false, so a freshly constructed message reads false until result is set.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
