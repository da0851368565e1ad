/*
 * Declares protobuf-net contracts for a detailed pet record. SGhostPetSpecificInfo1097 pairs a
 * required resultCode with an optional GhostPetSpecificInfo. GhostPetSpecificInfo in turn nests
 * lists of GhostPetProperty and GhostPetRandomSkill entries and single GhostPetSkill values.
 * Nested types are written as length-prefixed sub-messages, and repeated fields as one tagged
 * entry per element in list order. Required members are always written; optional ones are dropped
 * when equal to their DefaultValueAttribute value and read back as that value when absent. Each
 * type keeps unknown wire fields in its own extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SGhostPetSpecificInfo1097")]
            public class SGhostPetSpecificInfo1097 : IExtensible
            {
                  private int _resultCode;
                [ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = DataFormat.TwosComplement)]
                  public int resultCode
                  {
                      get { return _resultCode; }
                      set { _resultCode = value; }
                  }
                  private GhostPetSpecificInfo _specInfo;
                /// <summary>
                /// Omitted when null, and an absent tag 2 leaves it null. Code reading the response
                /// has to test specInfo before using it.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"specInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GhostPetSpecificInfo specInfo
                  {
                      get { return _specInfo; }
                      set { _specInfo = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Unlike GhostPetSimpleInfo, most scalars here are required: tags 1 to 7, 9 and 10 are
        /// written on every serialization, even when 0. The optional members are name, battlePower,
        /// battleState, skillPowerDifference, leaderSkill, position and diamondSkillLeve; the four
        /// lists write one entry per element.
        /// </summary>
        [Serializable, ProtoContract(Name=@"GhostPetSpecificInfo")]
            public class GhostPetSpecificInfo : IExtensible
            {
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
                  private int _level;
                [ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
                  public int level
                  {
                      get { return _level; }
                      set { _level = value; }
                  }
                  private int _exp;
                [ProtoMember(5, IsRequired = true, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
                  public int exp
                  {
                      get { return _exp; }
                      set { _exp = value; }
                  }
                  private int _fuseLevel;
                [ProtoMember(6, IsRequired = true, Name=@"fuseLevel", DataFormat = DataFormat.TwosComplement)]
                  public int fuseLevel
                  {
                      get { return _fuseLevel; }
                      set { _fuseLevel = value; }
                  }
                  private int _fuseExp;
                [ProtoMember(7, IsRequired = true, Name=@"fuseExp", DataFormat = DataFormat.TwosComplement)]
                  public int fuseExp
                  {
                      get { return _fuseExp; }
                      set { _fuseExp = value; }
                  }
                  private string _name = "";
                [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute("")]
                  public string name
                  {
                      get { return _name; }
                      set { _name = value; }
                  }
                  private int _growthRate;
                /// <summary>
                /// Tag 9 is required even though it follows the optional tag 8. Requiredness does
                /// not affect placement, because protobuf-net writes members in ascending tag
                /// order.
                /// </summary>
                [ProtoMember(9, IsRequired = true, Name=@"growthRate", DataFormat = DataFormat.TwosComplement)]
                  public int growthRate
                  {
                      get { return _growthRate; }
                      set { _growthRate = value; }
                  }
                  private int _breakLimitNum;
                [ProtoMember(10, IsRequired = true, Name=@"breakLimitNum", DataFormat = DataFormat.TwosComplement)]
                  public int breakLimitNum
                  {
                      get { return _breakLimitNum; }
                      set { _breakLimitNum = value; }
                  }
                  
                  /// <summary>
                  /// allProperty and randomSkillProperty share the GhostPetProperty element type
                  /// but use different tags, 11 and 15, so their entries never mix on the wire.
                  /// </summary>
                  private readonly System.Collections.Generic.List<GhostPetProperty> _allProperty = new System.Collections.Generic.List<GhostPetProperty>();
                [ProtoMember(11, Name=@"allProperty", DataFormat = DataFormat.Default)]
                  public List<GhostPetProperty> allProperty
                  {
                      get { return _allProperty; }
                  }
                  
                  /// <summary>
                  /// Left null when tag 12 is absent. When present, it is a sub-message whose
                  /// skillId and skillLevel are both required.
                  /// </summary>
                  private GhostPetSkill _leaderSkill;
                [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"leaderSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GhostPetSkill leaderSkill
                  {
                      get { return _leaderSkill; }
                      set { _leaderSkill = value; }
                  }
                  
                  /// <summary>
                  /// Each GhostPetRandomSkill entry carries its own position field, which is stored
                  /// independently of the entry's index in this list.
                  /// </summary>
                  private readonly System.Collections.Generic.List<GhostPetRandomSkill> _randomSkill = new System.Collections.Generic.List<GhostPetRandomSkill>();
                [ProtoMember(13, Name=@"randomSkill", DataFormat = DataFormat.Default)]
                  public List<GhostPetRandomSkill> randomSkill
                  {
                      get { return _randomSkill; }
                  }
                  private int _battlePower;
                /// <summary>
                /// Optional here, although the same name is required in GhostPetSimpleInfo. A
                /// battlePower of 0 is not written, and an absent one reads as 0.
                /// </summary>
                [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int battlePower
                  {
                      get { return _battlePower; }
                      set { _battlePower = value; }
                  }
                  
                  private readonly System.Collections.Generic.List<GhostPetProperty> _randomSkillProperty = new System.Collections.Generic.List<GhostPetProperty>();
                [ProtoMember(15, Name=@"randomSkillProperty", DataFormat = DataFormat.Default)]
                  public List<GhostPetProperty> randomSkillProperty
                  {
                      get { return _randomSkillProperty; }
                  }
                  private int _battleState;
                [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"battleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int battleState
                  {
                      get { return _battleState; }
                      set { _battleState = value; }
                  }
                  private int _skillPowerDifference;
                [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"skillPowerDifference", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int skillPowerDifference
                  {
                      get { return _skillPowerDifference; }
                      set { _skillPowerDifference = value; }
                  }
                  /// <summary>
                  /// Optional nested object: omitted when null, and left null when tag 18 is
                  /// absent.
                  /// </summary>
                  private GPPositionData _position;
                [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GPPositionData position
                  {
                      get { return _position; }
                      set { _position = value; }
                  }
                  
                  /// <summary>
                  /// Read-only list like the others; deserialization appends PropPairMsg entries
                  /// and never replaces the list instance.
                  /// </summary>
                  private readonly System.Collections.Generic.List<PropPairMsg> _positionPropList = new System.Collections.Generic.List<PropPairMsg>();
                [ProtoMember(19, Name=@"positionPropList", DataFormat = DataFormat.Default)]
                  public List<PropPairMsg> positionPropList
                  {
                      get { return _positionPropList; }
                  }
                  private GhostPetSkill _diamondSkillLeve;
                [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"diamondSkillLeve", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(null)]
                  public GhostPetSkill diamondSkillLeve
                  {
                      get { return _diamondSkillLeve; }
                      set { _diamondSkillLeve = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        [Serializable, ProtoContract(Name=@"GhostPetProperty")]
            public class GhostPetProperty : IExtensible
            {
                  private int _proId;
                [ProtoMember(1, IsRequired = true, Name=@"proId", DataFormat = DataFormat.TwosComplement)]
                  public int proId
                  {
                      get { return _proId; }
                      set { _proId = value; }
                  }
                  private int _value;
                /// <summary>
                /// Inside this setter, the bare name value is the implicit accessor parameter, not
                /// the property, so _value = value stores the incoming argument.
                /// </summary>
                [ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = DataFormat.TwosComplement)]
                  public int value
                  {
                      get { return _value; }
                      set { _value = value; }
                  }
                  private int _maxValue;
                [ProtoMember(3, IsRequired = true, Name=@"maxValue", DataFormat = DataFormat.TwosComplement)]
                  public int maxValue
                  {
                      get { return _maxValue; }
                      set { _maxValue = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Both ints are required and always written, so a GhostPetSkill sub-message is never
        /// empty. Even with skillId 0 and skillLevel 0 it takes four bytes: a tag byte and a zero
        /// byte per field.
        /// </summary>
        [Serializable, ProtoContract(Name=@"GhostPetSkill")]
            public class GhostPetSkill : IExtensible
            {
                  private int _skillId;
                [ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
                  public int skillId
                  {
                      get { return _skillId; }
                      set { _skillId = value; }
                  }
                  private int _skillLevel;
                [ProtoMember(2, IsRequired = true, Name=@"skillLevel", DataFormat = DataFormat.TwosComplement)]
                  public int skillLevel
                  {
                      get { return _skillLevel; }
                      set { _skillLevel = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
        /// <summary>
        /// Only position is required. The two skill ids and isLock are optional and are dropped
        /// when they equal 0 or false.
        /// </summary>
        [Serializable, ProtoContract(Name=@"GhostPetRandomSkill")]
            public class GhostPetRandomSkill : IExtensible
            {
                  private int _position;
                [ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = DataFormat.TwosComplement)]
                  public int position
                  {
                      get { return _position; }
                      set { _position = value; }
                  }
                  private int _randomSkillId;
                /// <summary>
                /// An absent randomSkillId reads back as 0, so a reader sees the same value for an
                /// explicit 0 and a missing field.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"randomSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int randomSkillId
                  {
                      get { return _randomSkillId; }
                      set { _randomSkillId = value; }
                  }
                  private int _newRanDomSkillId;
                [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newRanDomSkillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
                [global::System.ComponentModel.DefaultValueAttribute(default(int))]
                  public int newRanDomSkillId
                  {
                      get { return _newRanDomSkillId; }
                      set { _newRanDomSkillId = value; }
                  }
                  private bool _isLock;
                /// <summary>
                /// isLock is omitted while false; only true adds bytes, one for the tag and one for
                /// the value.
                /// </summary>
                [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isLock", DataFormat = global::ProtoBuf.DataFormat.Default)]
                [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
                  public bool isLock
                  {
                      get { return _isLock; }
                      set { _isLock = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
