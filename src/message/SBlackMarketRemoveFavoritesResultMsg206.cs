/*
 * Reports whether removing an entry, keyed by a string id, succeeded. Both fields are required
 * members of a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketRemoveFavoritesResultMsg206")]
  public partial class SBlackMarketRemoveFavoritesResultMsg206 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketRemoveFavoritesResultMsg206() {}
    
    /// <summary>
    /// This field has no initializer, so a fresh instance holds null here until the id is assigned
    /// or read from the stream.
    /// </summary>
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private bool _success;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    /// <summary>
    /// Holds fields the contract does not know, so they survive a read and a rewrite. It is created
    /// only when asked for with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
