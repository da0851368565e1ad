/*
 * Defines a protobuf message carrying one optional int, closeTime at tag 1.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonCDSecondsMsg476")]
  public class SDungeonCDSecondsMsg476 : global::ProtoBuf.IExtensible
  {
    public SDungeonCDSecondsMsg476() {}
    
    private int _closeTime = default(int);
    /// <summary>
    /// The default 0 is not written, so a message with closeTime 0 serializes to no bytes beyond
    /// any unknown fields kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"closeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int closeTime
    {
      get { return _closeTime; }
      set { _closeTime = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
