/*
 * Defines a protobuf message of four required fields at tags 1 to 4, which protobuf-net writes and
 * reads by tag number. Because every field is required, each one goes on the wire on every
 * serialization, so a receiver always gets bagType, antiqueId, collectionId and indexId
 * explicitly, even when an int is 0.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCollectAntiqueMsg469")]
  public class CCollectAntiqueMsg469 : global::ProtoBuf.IExtensible
  {
    public CCollectAntiqueMsg469() {}
    
    private int _bagType;
    /// <summary>
    /// TwosComplement is plain varint encoding: small non-negative values take one or two bytes,
    /// while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private string _antiqueId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _collectionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"collectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionId
    {
      get { return _collectionId; }
      set { _collectionId = value; }
    }
    private int _indexId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"indexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexId
    {
      get { return _indexId; }
      set { _indexId = value; }
    }
  
    /// <summary>
    /// Keeps tags this contract does not declare so that they survive a round trip.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
