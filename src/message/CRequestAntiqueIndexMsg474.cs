/*
 * Defines a protobuf message with no declared fields; its serialized form is empty apart from any
 * unknown fields held in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestAntiqueIndexMsg474")]
  public class CRequestAntiqueIndexMsg474 : global::ProtoBuf.IExtensible
  {
    public CRequestAntiqueIndexMsg474() {}
    
  
    /// <summary>
    /// Created only on demand, so an instance without unknown fields carries no extension storage.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
