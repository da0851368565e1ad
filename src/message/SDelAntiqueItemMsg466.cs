/*
 * Defines a protobuf message that names one antique by its required antiqueId at tag 1, with an
 * optional bagType at tag 2 that is omitted when 0.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDelAntiqueItemMsg466")]
  public class SDelAntiqueItemMsg466 : global::ProtoBuf.IExtensible
  {
    public SDelAntiqueItemMsg466() {}
    
    private string _antiqueId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _bagType = default(int);
    /// <summary>
    /// Optional: 0 is never written, so an explicit 0 and a missing value decode the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
