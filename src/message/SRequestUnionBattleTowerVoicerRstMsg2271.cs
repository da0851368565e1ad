/*
 * Holds a single required id integer under protobuf tag 1, written even when it is 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRequestUnionBattleTowerVoicerRstMsg2271")]
  public partial class SRequestUnionBattleTowerVoicerRstMsg2271 : global::ProtoBuf.IExtensible
  {
    public SRequestUnionBattleTowerVoicerRstMsg2271() {}
    
    /// <summary>
    /// Encoded with TwosComplement as a plain varint, so negative ids take ten bytes.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net calls this to reach the store of unknown fields, creating it only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
