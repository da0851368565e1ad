/*
 * Defines a protobuf message of three required fields: collectionId at tag 1, antiqueId at tag 2
 * and a success flag at tag 3. The first two use the same tags as in CReleaseCollectionMsg471, and
 * all three are written on every serialization.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReleaseCollectionResultMsg472")]
  public class SReleaseCollectionResultMsg472 : global::ProtoBuf.IExtensible
  {
    public SReleaseCollectionResultMsg472() {}
    
    private int _collectionId;
    /// <summary>
    /// Required varint; a collectionId of 0 is still sent.
    /// </summary>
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
    private bool _success;
    /// <summary>
    /// Required, so a false success is sent explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
