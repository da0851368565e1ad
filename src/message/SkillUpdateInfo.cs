/*
 * Declares a protobuf-net contract for one skill's state, used as an element of
 * SRoleSkillUpdateMsg310.skills. It combines five always-written scalars, two repeated lists of
 * ArmInfo and HexagramsInfo, an optional nested SkillCostInfo, and two optional integers that are
 * skipped on the wire while they are 0. Unknown fields are kept in the extension object.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SkillUpdateInfo")]
    public class SkillUpdateInfo : pb::IExtensible {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id {
            get { return _id; }
            set { _id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level {
            get { return _level; }
            set { _level = value; }
        }

        private int _cd;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cd {
            get { return _cd; }
            set { _cd = value; }
        }

        private float _effectNum;
        /// <summary>
        /// FixedSize writes the float as four little-endian bytes whatever its value, which is the
        /// normal protobuf encoding for a float.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"effectNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float effectNum {
            get { return _effectNum; }
            set { _effectNum = value; }
        }

        private bool _moveable;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"moveable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool moveable {
            get { return _moveable; }
            set { _moveable = value; }
        }

        /// <summary>
        /// The two lists are readonly and never null. Each element is written as its own field 6 or
        /// field 7 entry, and decoding appends to whatever the lists already hold.
        /// </summary>
        private readonly scg::List<ArmInfo> _armdata = new scg::List<ArmInfo>();
        [global::ProtoBuf.ProtoMember(6, Name=@"armdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<ArmInfo> armdata {
            get { return _armdata; }
        }

        private readonly scg::List<HexagramsInfo> _hexagrams = new scg::List<HexagramsInfo>();
        [global::ProtoBuf.ProtoMember(7, Name=@"hexagrams", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public scg::List<HexagramsInfo> hexagrams {
            get { return _hexagrams; }
        }

        private SkillCostInfo _costinfo;
        /// <summary>
        /// DefaultValue(null) with IsRequired false: while costinfo is null nothing is written for
        /// field 8. A message without field 8 decodes with costinfo left null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"costinfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public SkillCostInfo costinfo {
            get { return _costinfo; }
            set { _costinfo = value; }
        }

        private int _CurrUseHexagramId;
        /// <summary>
        /// 0 is the default and is not sent, so a receiver cannot tell an explicit 0 from an absent
        /// field 9.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"CurrUseHexagramId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int CurrUseHexagramId {
            get { return _CurrUseHexagramId; }
            set { _CurrUseHexagramId = value; }
        }

        private int _skillLastCdTime;
        /// <summary>
        /// Also skipped when 0. As a 32-bit int it tops out at 2,147,483,647.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"skillLastCdTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
        public int skillLastCdTime {
            get { return _skillLastCdTime; }
            set { _skillLastCdTime = value; }
        }

        private pb::IExtension extensionObject;
        pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
          { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  #endregion
  
}

#endregion Designer generated code
