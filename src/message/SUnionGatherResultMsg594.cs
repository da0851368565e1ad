namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionGatherResultMsg594")]
  public partial class SUnionGatherResultMsg594 : global::ProtoBuf.IExtensible
  {
    public SUnionGatherResultMsg594() {}
    
    private int _gatherNum;
    /// <summary>
    /// TwosComplement is a plain varint, so small positive counts take one byte while any negative
    /// value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gatherNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gatherNum
    {
      get { return _gatherNum; }
      set { _gatherNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
