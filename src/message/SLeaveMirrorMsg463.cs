/*
 * Defines a protobuf message with no declared fields, so its serialized body is empty except for
 * any undeclared tags kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLeaveMirrorMsg463")]
  public class SLeaveMirrorMsg463 : global::ProtoBuf.IExtensible
  {
    public SLeaveMirrorMsg463() {}
    
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
