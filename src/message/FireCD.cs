/*
 * Pairs a fireCD value with an index as a protobuf-net message of two required integers on tags 1
 * and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FireCD")]
  public partial class FireCD : global::ProtoBuf.IExtensible
  {
    public FireCD() {}
    
    private int _fireCD;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fireCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fireCD
    {
      get { return _fireCD; }
      set { _fireCD = value; }
    }
    private int _index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net keeps wire fields this class does not declare in this store. The store is
    /// created only when protobuf-net calls with createIfMissing set to true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
