/*
 * Defines a protobuf message of three required bool flags, bossState, keyState and boxState, at
 * tags 1 to 3. Because they are required, each flag is written even when false, so every
 * serialized message carries all three states.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceProgessStateUpdateMsg480")]
  public class SInstanceProgessStateUpdateMsg480 : global::ProtoBuf.IExtensible
  {
    public SInstanceProgessStateUpdateMsg480() {}
    
    private bool _bossState;
    /// <summary>
    /// Each bool is a one-byte varint after a one-byte tag, so the whole message is six bytes when
    /// no unknown fields are kept.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool bossState
    {
      get { return _bossState; }
      set { _bossState = value; }
    }
    private bool _keyState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"keyState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool keyState
    {
      get { return _keyState; }
      set { _keyState = value; }
    }
    private bool _boxState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boxState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool boxState
    {
      get { return _boxState; }
      set { _boxState = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
