/*
 * Defines a protobuf message that pairs a required nested AntiqueItemInfo with a required addType
 * int and two optional fields. protobuf-net writes the nested object as a length-delimited
 * sub-message under tag 1, and leaves out isDropSprite and bagType whenever they hold their
 * defaults.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddAntiqueItemMsg465")]
  public class SAddAntiqueItemMsg465 : global::ProtoBuf.IExtensible
  {
    public SAddAntiqueItemMsg465() {}
    
    private AntiqueItemInfo _antiqueInfo;
    /// <summary>
    /// Embedded as a length-delimited sub-message; the bytes inside follow the AntiqueItemInfo
    /// contract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"antiqueInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AntiqueItemInfo antiqueInfo
    {
      get { return _antiqueInfo; }
      set { _antiqueInfo = value; }
    }
    private int _addType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addType
    {
      get { return _addType; }
      set { _addType = value; }
    }
    private bool _isDropSprite = false;
    /// <summary>
    /// Optional with DefaultValue false, so false is never written, and an absent tag 3 reads back
    /// as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isDropSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool isDropSprite
    {
      get { return _isDropSprite; }
      set { _isDropSprite = value; }
    }
    private int _bagType = default(int);
    /// <summary>
    /// 0 is left off the wire, so a reader cannot tell an explicit 0 from a missing bagType.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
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
