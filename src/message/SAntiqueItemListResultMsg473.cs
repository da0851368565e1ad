/*
 * Defines a protobuf message with a required bagType and a repeated list of AntiqueItemInfo
 * entries, each written as a length-delimited sub-message under tag 2. An empty list adds nothing
 * to the output, so a message without items carries only bagType.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAntiqueItemListResultMsg473")]
  public class SAntiqueItemListResultMsg473 : global::ProtoBuf.IExtensible
  {
    public SAntiqueItemListResultMsg473() {}
    
    private int _bagType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private readonly global::System.Collections.Generic.List<AntiqueItemInfo> _antiqueItemInfo = new global::System.Collections.Generic.List<AntiqueItemInfo>();
    /// <summary>
    /// Getter-only, so protobuf-net appends decoded items to this instance; reusing a filled object
    /// for deserialization keeps the earlier items.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AntiqueItemInfo> antiqueItemInfo
    {
      get { return _antiqueItemInfo; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
