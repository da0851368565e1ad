/*
 * Defines a protobuf message of eight required fields: two bool flags, the bag, antique,
 * collection and index ids, collectionTotalPoint and a nested AntiqueItemInfo. Because every field
 * is required, protobuf-net writes all eight on each serialization, false flags and zero ints
 * included. Tags 7 and 8 are declared out of numeric order, which has no effect on the wire
 * because members are laid out by tag number.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCollectionAntiqueResultMsg470")]
  public class SCollectionAntiqueResultMsg470 : global::ProtoBuf.IExtensible
  {
    public SCollectionAntiqueResultMsg470() {}
    
    private bool _success;
    /// <summary>
    /// Required, so a false result is sent explicitly rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private int _bagType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private string _antiqueId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private int _collectionId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"collectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionId
    {
      get { return _collectionId; }
      set { _collectionId = value; }
    }
    private int _indexId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"indexId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexId
    {
      get { return _indexId; }
      set { _indexId = value; }
    }
    private bool _isAccomplish;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isAccomplish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAccomplish
    {
      get { return _isAccomplish; }
      set { _isAccomplish = value; }
    }
    private int _collectionTotalPoint;
    /// <summary>
    /// Tag 8 even though it appears before tag 7 in the source. The number, not the position, binds
    /// it to the wire field, so it must keep this tag if members are moved.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"collectionTotalPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionTotalPoint
    {
      get { return _collectionTotalPoint; }
      set { _collectionTotalPoint = value; }
    }
    private AntiqueItemInfo _antiqueItemInfo;
    /// <summary>
    /// Nested object under tag 7, written as a length-delimited sub-message ahead of tag 8 in the
    /// output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AntiqueItemInfo antiqueItemInfo
    {
      get { return _antiqueItemInfo; }
      set { _antiqueItemInfo = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
