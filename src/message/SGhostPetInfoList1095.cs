/*
 * Declares four protobuf-net contracts. SGhostPetInfoList1095 wraps a list of GhostPetSimpleInfo
 * records, GhostPetBattleInfo holds an int list and a list of GhostPetBattlePositionInfo, and
 * GhostPetBattlePositionInfo pairs a position with a petId. Repeated fields are read-only list
 * properties that protobuf-net fills by adding items during deserialization, so they are never
 * null. Optional scalars carry DefaultValueAttribute, so they are omitted on write when equal to
 * the default, and their initializer value stays when they are absent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SGhostPetInfoList1095")]
            public class SGhostPetInfoList1095 : IExtensible
            {
                  /// <summary>
                  /// The list is created once and has no setter, so deserialization appends each
                  /// incoming element. Reading into an existing instance therefore adds to its
                  /// current items instead of replacing them. An empty list writes nothing and
                  /// reads back as empty.
                  /// </summary>
                  private readonly System.Collections.Generic.List<GhostPetSimpleInfo> _petList = new System.Collections.Generic.List<GhostPetSimpleInfo>();
                /// <summary>
                /// Each element is written under its own tag 1 as a length-prefixed sub-message, in
                /// list order.
                /// </summary>
                [ProtoMember(1, Name=@"petList", DataFormat = DataFormat.Default)]
                  public List<GhostPetSimpleInfo> petList
                  {
                      get { return _petList; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Carries only two repeated fields, so an instance with both lists empty serializes to
        /// zero bytes.
        /// </summary>
        [Serializable, ProtoContract(Name=@"GhostPetBattleInfo")]
            public class GhostPetBattleInfo : IExtensible
            {
                  private readonly System.Collections.Generic.List<int> _activeFetters = new System.Collections.Generic.List<int>();
                /// <summary>
                /// Without IsPacked, each int gets its own tag 1. For example, [4, 7, 9] takes six
                /// bytes: one tag byte and one value byte per entry.
                /// </summary>
                [ProtoMember(1, Name=@"activeFetters", DataFormat = DataFormat.TwosComplement)]
                  public List<int> activeFetters
                  {
                      get { return _activeFetters; }
                  }
                  
                  /// <summary>
                  /// Elements keep their list order on the wire and come back in that order after a
                  /// read.
                  /// </summary>
                  private readonly System.Collections.Generic.List<GhostPetBattlePositionInfo> _petBattlePositionList = new System.Collections.Generic.List<GhostPetBattlePositionInfo>();
                [ProtoMember(2, Name=@"petBattlePositionList", DataFormat = DataFormat.Default)]
                  public List<GhostPetBattlePositionInfo> petBattlePositionList
                  {
                      get { return _petBattlePositionList; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        [Serializable, ProtoContract(Name=@"GhostPetBattlePositionInfo")]
            public class GhostPetBattlePositionInfo : IExtensible
            {
                  /// <summary>
                  /// Required, so position is written on every serialization, including when it is
                  /// 0.
                  /// </summary>
                  private int _position;
                [ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = DataFormat.TwosComplement)]
                  public int position
                  {
                      get { return _position; }
                      set { _position = value; }
                  }
                  /// <summary>
                  /// Starts as "", matching its DefaultValueAttribute. An empty petId is therefore
                  /// skipped on write, and an absent field reads back as "" rather than null.
                  /// </summary>
                  private string _petId = "";
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute("")]
                  public string petId
                  {
                      get { return _petId; }
                      set { _petId = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Per-pet summary record. Tags 1 to 4 are required and always written. Tags 5 to 13 are
        /// optional and skipped on write when they hold their default: "", 0, false or null.
        /// </summary>
        [Serializable, ProtoContract(Name=@"GhostPetSimpleInfo")]
            public class GhostPetSimpleInfo : IExtensible
            {
                  /// <summary>
                  /// id has no initializer, so it is null until assigned or read from the wire.
                  /// </summary>
                  private string _id;
                [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.Default)]
                  public string id
                  {
                      get { return _id; }
                      set { _id = value; }
                  }
                  private int _modelId;
                [ProtoMember(2, IsRequired = true, Name=@"modelId", DataFormat = DataFormat.TwosComplement)]
                  public int modelId
                  {
                      get { return _modelId; }
                      set { _modelId = value; }
                  }
                  private int _rebornNum;
                [ProtoMember(3, IsRequired = true, Name=@"rebornNum", DataFormat = DataFormat.TwosComplement)]
                  public int rebornNum
                  {
                      get { return _rebornNum; }
                      set { _rebornNum = value; }
                  }
                  private int _battlePower;
                [ProtoMember(4, IsRequired = true, Name=@"battlePower", DataFormat = DataFormat.TwosComplement)]
                  public int battlePower
                  {
                      get { return _battlePower; }
                      set { _battlePower = value; }
                  }
                  /// <summary>
                  /// The initializer agrees with DefaultValueAttribute. If the two differed, a
                  /// value equal to the attribute would be skipped on write, and the reader would
                  /// keep its own initializer instead, changing the value in the round trip.
                  /// </summary>
                  private string _name = "";
                [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute("")]
                  public string name
                  {
                      get { return _name; }
                      set { _name = value; }
                  }
                  private int _fuseLevel;
                [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fuseLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int fuseLevel
                  {
                      get { return _fuseLevel; }
                      set { _fuseLevel = value; }
                  }
                  private int _level;
                /// <summary>
                /// Like the other optional ints here, level reads back as 0 when absent, so an
                /// explicit 0 and a missing field look the same.
                /// </summary>
                [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int level
                  {
                      get { return _level; }
                      set { _level = value; }
                  }
                  private int _levelExp;
                [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"levelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int levelExp
                  {
                      get { return _levelExp; }
                      set { _levelExp = value; }
                  }
                  private int _fuseLevelExp;
                [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"fuseLevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int fuseLevelExp
                  {
                      get { return _fuseLevelExp; }
                      set { _fuseLevelExp = value; }
                  }
                  private bool _isHadPy;
                /// <summary>
                /// The bool is written as a one-byte varint after its tag; false equals the default
                /// and is omitted.
                /// </summary>
                [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"isHadPy", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
                  public bool isHadPy
                  {
                      get { return _isHadPy; }
                      set { _isHadPy = value; }
                  }
                  private int _currPositionId;
                [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"currPositionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int currPositionId
                  {
                      get { return _currPositionId; }
                      set { _currPositionId = value; }
                  }
                  private int _breakCount;
                [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"breakCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int breakCount
                  {
                      get { return _breakCount; }
                      set { _breakCount = value; }
                  }
                  /// <summary>
                  /// Nested GhostPetSkill, written as a length-prefixed sub-message only when not
                  /// null. An absent tag 13 leaves it null, so reading skillId through it needs a
                  /// null check.
                  /// </summary>
                  private GhostPetSkill _diamondSkillLeve;
                [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"diamondSkillLeve", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GhostPetSkill diamondSkillLeve
                  {
                      get { return _diamondSkillLeve; }
                      set { _diamondSkillLeve = value; }
                  }
            private IExtension extensionObject;
            /// <summary>
            /// protobuf-net stores tags it does not recognize in extensionObject, so a record
            /// written with extra fields keeps them when re-serialized.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
