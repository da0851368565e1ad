/*
 * Defines a protobuf message of two required ints, envType at tag 1 and taskId at tag 2, both
 * written on every serialization even when 0.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterMirrorMsg462")]
  public class SEnterMirrorMsg462 : global::ProtoBuf.IExtensible
  {
    public SEnterMirrorMsg462() {}
    
    private int _envType;
    /// <summary>
    /// Varint encoded: values 0 to 127 fit in one byte after the tag, while negative values take
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"envType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int envType
    {
      get { return _envType; }
      set { _envType = value; }
    }
    private int _taskId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
