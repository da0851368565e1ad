/*
 * Defines a three-level protobuf tree. The top message holds a required total and a repeated list
 * of AntiqueCollectionIndexInfo. Each of those holds a required id and a repeated list of
 * AntiqueCollectionInfo, and each of those holds a collectionId, a success flag and a nested
 * AntiqueItemInfo. Every nested object is written as a length-delimited sub-message under its tag,
 * and each class keeps undeclared tags in its own extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAntiqueCollectionListResultMsg475")]
  public class SAntiqueCollectionListResultMsg475 : global::ProtoBuf.IExtensible
  {
    public SAntiqueCollectionListResultMsg475() {}
    
    private int _collectionTotalPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"collectionTotalPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionTotalPoint
    {
      get { return _collectionTotalPoint; }
      set { _collectionTotalPoint = value; }
    }
    /// <summary>
    /// Each entry is written as a separate tag-2 sub-message. On read, protobuf-net appends to this
    /// existing list, so deserializing into a reused instance piles up entries instead of replacing
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AntiqueCollectionIndexInfo> _antiqueCollectionIndexInfo = new global::System.Collections.Generic.List<AntiqueCollectionIndexInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"antiqueCollectionIndexInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AntiqueCollectionIndexInfo> antiqueCollectionIndexInfo
    {
      get { return _antiqueCollectionIndexInfo; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
        /// <summary>
        /// Element type of the top message's list. Its tags are numbered on their own, so its tag 1
        /// does not clash with collectionTotalPoint.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AntiqueCollectionIndexInfo")]
  public class AntiqueCollectionIndexInfo : global::ProtoBuf.IExtensible
  {
    public AntiqueCollectionIndexInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Created at construction, so an index entry with no info entries writes only its id and reads
    /// back with an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AntiqueCollectionInfo> _info = new global::System.Collections.Generic.List<AntiqueCollectionInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AntiqueCollectionInfo> info
    {
      get { return _info; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
        /// <summary>
        /// Innermost element type; each instance becomes one tag-2 sub-message inside an
        /// AntiqueCollectionIndexInfo.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AntiqueCollectionInfo")]
  public class AntiqueCollectionInfo : global::ProtoBuf.IExtensible
  {
    public AntiqueCollectionInfo() {}
    
    private int _collectionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"collectionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int collectionId
    {
      get { return _collectionId; }
      set { _collectionId = value; }
    }
    private bool _success;
    /// <summary>
    /// Required, so false is written explicitly rather than left to the default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private AntiqueItemInfo _antiqueItemInfo;
    /// <summary>
    /// Required nested object, written as its own sub-message under tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
