namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionPropUpLevelResultMsg1410")]
  public partial class SUnionPropUpLevelResultMsg1410 : global::ProtoBuf.IExtensible
  {
    public SUnionPropUpLevelResultMsg1410() {}
    
    private bool _result;
    /// <summary>
    /// Required, so false is still written with its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// This starts null and stays null when field 2 is absent on the wire, so readers must check it
    /// for null before use.
    /// </summary>
    private UnionTechnologyInfo _unionTechnologyInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionTechnologyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionTechnologyInfo unionTechnologyInfo
    {
      get { return _unionTechnologyInfo; }
      set { _unionTechnologyInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
