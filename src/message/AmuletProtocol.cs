/*
 * Declares protobuf-net message contracts for amulet state, amulet upgrades and amulet task
 * rewards. The classes hold no logic; ProtoBuf.Serializer reads and writes them, matching each
 * member by its ProtoMember number. SResponseAmuletInfoMsg1909 and
 * SUpgradeOrLevelAmuletResultMsg1911 share property names and both nest lists of AmuletTaskInfo.
 * CUpgradeOrLevelAmuletMsg1910 and CRewardAmuletTaskMsg1912 each carry a single int, and
 * SRewardAmuletTaskResultMsg1913 pairs a result int with a task list. Renaming a property leaves
 * the wire format unchanged, but renumbering one breaks any peer built with the old numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    /// <summary>
    /// Fields 1, 2, 3 and 5 are required ints, so protobuf-net writes them even when they are zero:
    /// curGrade = 0 becomes the two bytes 08 00. Repeated fields 4, 6 and 7 write nothing when
    /// their list is empty, and optional field 8 writes nothing while it is null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SResponseAmuletInfoMsg1909")]
    public class SResponseAmuletInfoMsg1909 : IExtensible
    {
        private int _curGrade;

        private int _curLevel;

        private int _currExp;

        private int _curPower;

        /// <summary>
        /// The repeated members are readonly lists created at construction. protobuf-net fills them
        /// by appending through the getter-only properties, so they are never null. Merging into an
        /// existing instance adds to the entries already there instead of replacing them.
        /// </summary>
        private readonly List<PropPairMsg> _propList = new List<PropPairMsg>();

        private readonly List<AmuletTaskInfo> _taskInfo = new List<AmuletTaskInfo>();

        private readonly List<int> _curSkillIds = new List<int>();

        private AmuletEquipUnlockInfo _equipUnlockInfo;

        private IExtension extensionObject;

        public SResponseAmuletInfoMsg1909()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"curGrade", DataFormat = DataFormat.TwosComplement)]
        public int curGrade
        {
            get { return this._curGrade; }

            set { this._curGrade = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"curLevel", DataFormat = DataFormat.TwosComplement)]
        public int curLevel
        {
            get { return this._curLevel; }

            set { this._curLevel = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"currExp", DataFormat = DataFormat.TwosComplement)]
        public int currExp
        {
            get { return this._currExp; }

            set { this._currExp = value; }
        }

        /// <summary>
        /// Each PropPairMsg in the list is written as its own length-delimited field 4, in list
        /// order.
        /// </summary>
        [ProtoMember(4, Name = @"propList", DataFormat = DataFormat.Default)]
        public List<PropPairMsg> propList
        {
            get { return this._propList; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"curPower", DataFormat = DataFormat.TwosComplement)]
        public int curPower
        {
            get { return this._curPower; }

            set { this._curPower = value; }
        }

        [ProtoMember(6, Name = @"taskInfo", DataFormat = DataFormat.Default)]
        public List<AmuletTaskInfo> taskInfo
        {
            get { return this._taskInfo; }
        }

        /// <summary>
        /// This list is not packed, so each id gets its own tag and varint: [3, 5] as field 7
        /// encodes as 38 03 38 05. A negative id takes ten bytes, because TwosComplement
        /// sign-extends it to 64 bits.
        /// </summary>
        [ProtoMember(7, Name = @"curSkillIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> curSkillIds
        {
            get { return this._curSkillIds; }
        }

        /// <summary>
        /// This member is optional with a null default, so protobuf-net skips field 8 while it is
        /// null. A reader that receives no field 8 leaves the property null, so callers must check
        /// it before use.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"equipUnlockInfo", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AmuletEquipUnlockInfo equipUnlockInfo
        {
            get { return this._equipUnlockInfo; }

            set { this._equipUnlockInfo = value; }
        }

        /// <summary>
        /// protobuf-net stores fields whose numbers this class does not declare here, and writes
        /// them back out on serialization. The store is created only when createIfMissing is true,
        /// so a message with no unknown fields keeps extensionObject null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All four ints are required. Every entry therefore costs at least eight bytes inside its
    /// length prefix, even when all values are zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AmuletTaskInfo")]
    public class AmuletTaskInfo : IExtensible
    {
        private int _taskId;

        private int _taskState;

        private int _maxNum;

        private int _curNum;

        private IExtension extensionObject;

        public AmuletTaskInfo()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"taskId", DataFormat = DataFormat.TwosComplement)]
        public int taskId
        {
            get { return this._taskId; }

            set { this._taskId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"taskState", DataFormat = DataFormat.TwosComplement)]
        public int taskState
        {
            get { return this._taskState; }

            set { this._taskState = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"maxNum", DataFormat = DataFormat.TwosComplement)]
        public int maxNum
        {
            get { return this._maxNum; }

            set { this._maxNum = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"curNum", DataFormat = DataFormat.TwosComplement)]
        public int curNum
        {
            get { return this._curNum; }

            set { this._curNum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This message carries only upType. SUpgradeOrLevelAmuletResultMsg1911 also has an upType, as
    /// its optional field 9.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CUpgradeOrLevelAmuletMsg1910")]
    public class CUpgradeOrLevelAmuletMsg1910 : IExtensible
    {
        private int _upType;

        private IExtension extensionObject;

        public CUpgradeOrLevelAmuletMsg1910()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"upType", DataFormat = DataFormat.TwosComplement)]
        public int upType
        {
            get { return this._upType; }

            set { this._upType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Members that share names with SResponseAmuletInfoMsg1909 use different numbers here:
    /// curPower is 4 here and 5 there, propList 6 against 4, taskInfo 7 against 6, and curSkillIds
    /// 8 against 7. Reading the bytes of one message as the other would mismatch those fields, so
    /// copying between them has to go property by property.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SUpgradeOrLevelAmuletResultMsg1911")]
    public class SUpgradeOrLevelAmuletResultMsg1911 : IExtensible
    {
        private int _curGrade;

        private int _curLevel;

        private int _currExp;

        private int _curPower;

        private int _isChange;

        private int _upType;

        private readonly List<PropPairMsg> _propList = new List<PropPairMsg>();

        private readonly List<AmuletTaskInfo> _taskInfo = new List<AmuletTaskInfo>();

        private readonly List<int> _curSkillIds = new List<int>();

        private IExtension extensionObject;

        public SUpgradeOrLevelAmuletResultMsg1911()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"curGrade", DataFormat = DataFormat.TwosComplement)]
        public int curGrade
        {
            get { return this._curGrade; }

            set { this._curGrade = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"curLevel", DataFormat = DataFormat.TwosComplement)]
        public int curLevel
        {
            get { return this._curLevel; }

            set { this._curLevel = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"currExp", DataFormat = DataFormat.TwosComplement)]
        public int currExp
        {
            get { return this._currExp; }

            set { this._currExp = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"curPower", DataFormat = DataFormat.TwosComplement)]
        public int curPower
        {
            get { return this._curPower; }

            set { this._curPower = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"isChange", DataFormat = DataFormat.TwosComplement)]
        public int isChange
        {
            get { return this._isChange; }

            set { this._isChange = value; }
        }

        [ProtoMember(6, Name = @"propList", DataFormat = DataFormat.Default)]
        public List<PropPairMsg> propList
        {
            get { return this._propList; }
        }

        [ProtoMember(7, Name = @"taskInfo", DataFormat = DataFormat.Default)]
        public List<AmuletTaskInfo> taskInfo
        {
            get { return this._taskInfo; }
        }

        [ProtoMember(8, Name = @"curSkillIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> curSkillIds
        {
            get { return this._curSkillIds; }
        }

        /// <summary>
        /// This member is optional with a default of 0, so a 0 is never written and a reader cannot
        /// tell a sent 0 from a missing field 9. A value of 2 goes out as 48 02.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"upType", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upType
        {
            get { return this._upType; }

            set { this._upType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"CRewardAmuletTaskMsg1912")]
    public class CRewardAmuletTaskMsg1912 : IExtensible
    {
        private int _taskId;

        private IExtension extensionObject;

        public CRewardAmuletTaskMsg1912()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"taskId", DataFormat = DataFormat.TwosComplement)]
        public int taskId
        {
            get { return this._taskId; }

            set { this._taskId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SRewardAmuletTaskResultMsg1913")]
    public class SRewardAmuletTaskResultMsg1913 : IExtensible
    {
        /// <summary>
        /// This field is declared before _result but numbered 2. Only the ProtoMember number
        /// decides wire identity, so reordering these declarations changes nothing.
        /// </summary>
        private readonly List<AmuletTaskInfo> _taskInfo = new List<AmuletTaskInfo>();
        private int _result;

        private IExtension extensionObject;

        public SRewardAmuletTaskResultMsg1913()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.TwosComplement)]
        public int result
        {
            get { return this._result; }

            set { this._result = value; }
        }

        [ProtoMember(2, Name = @"taskInfo", DataFormat = DataFormat.Default)]
        public List<AmuletTaskInfo> taskInfo
        {
            get { return this._taskInfo; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
