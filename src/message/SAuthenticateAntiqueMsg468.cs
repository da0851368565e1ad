/*
 * Defines a protobuf message with three required fields and five optional ones. The required
 * fields are antiqueId, bagType and authenticateResult at tag 7, and the optional ones include a
 * float and a nested AntiqueVisibleDegree. protobuf-net writes members in tag order, so
 * authenticateResult follows optional tags 3 to 6 on the wire. Each optional field is dropped when
 * it equals its default, so a receiver reads 0 or null the same as absent.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAuthenticateAntiqueMsg468")]
  public class SAuthenticateAntiqueMsg468 : global::ProtoBuf.IExtensible
  {
    public SAuthenticateAntiqueMsg468() {}
    
    private string _antiqueId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _bagType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private int _value = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private float _currBaseValue = default(float);
    /// <summary>
    /// FixedSize writes the float as four raw little-endian bytes, the same size for every value; a
    /// value equal to the default 0 is left out entirely.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currBaseValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float currBaseValue
    {
      get { return _currBaseValue; }
      set { _currBaseValue = value; }
    }
    private AntiqueVisibleDegree _degree = null;
    /// <summary>
    /// Defaults to null, and a null nested object is not written. A reader that finds no tag 5
    /// leaves degree null, so callers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"degree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AntiqueVisibleDegree degree
    {
      get { return _degree; }
      set { _degree = value; }
    }
    private int _result = default(int);
    /// <summary>
    /// Optional int kept apart from authenticateResult; 0 is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private bool _authenticateResult;
    /// <summary>
    /// Required, so false goes on the wire explicitly, unlike the optional fields around it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"authenticateResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool authenticateResult
    {
      get { return _authenticateResult; }
      set { _authenticateResult = value; }
    }
    private int _floatMoney = default(int);
    /// <summary>
    /// Optional: omitted when 0, and read back as 0 when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"floatMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int floatMoney
    {
      get { return _floatMoney; }
      set { _floatMoney = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
