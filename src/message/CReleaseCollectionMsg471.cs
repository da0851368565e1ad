/*
 * Defines a protobuf message of three required fields: collectionId at tag 1, antiqueId at tag 2
 * and bagType at tag 3. These tags follow a different order from the collect request, where
 * bagType is tag 1, so each message must be encoded by its own tags and not by analogy with a
 * similar message.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReleaseCollectionMsg471")]
  public class CReleaseCollectionMsg471 : global::ProtoBuf.IExtensible
  {
    public CReleaseCollectionMsg471() {}
    
    private int _collectionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"collectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionId
    {
      get { return _collectionId; }
      set { _collectionId = value; }
    }
    private string _antiqueId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _bagType;
    /// <summary>
    /// Required, so it is written on every serialization, 0 included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
