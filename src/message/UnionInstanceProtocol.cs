/*
 * Declares protobuf-net contracts for union instance lists, instance detail, reward claims,
 * embolden requests, boss hp updates and per-member progress rows, plus a damage row type. The
 * classes carry data only, and ProtoBuf.Serializer matches their members by ProtoMember number.
 * SimpleUnionInstanceInfo entries fill SRspUnionInstanceList1915, and MemberUnionInstenceProcess
 * entries fill SRspUnionInstanceProcessList1924. No other class here references
 * UnionInstanceHurtInfo. Floats use the fixed 32-bit wire type, ints and longs use varints, and
 * optional members drop out of the payload whenever they hold their default.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    /// <summary>
    /// All four members are required, so every list entry always writes instanceId, state,
    /// hpPercent and rewardState, even when they are zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SimpleUnionInstanceInfo")]
    public class SimpleUnionInstanceInfo : IExtensible
    {
        private int _instanceId;
        private int _state;
        private float _hpPercent;
        private int _rewardState;
        private IExtension extensionObject;

        public SimpleUnionInstanceInfo()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return this._state; }

            set { this._state = value; }
        }

        /// <summary>
        /// FixedSize maps the float to protobuf's 32-bit fixed wire type. As field 3 it goes out as
        /// tag 1D followed by the float's four little-endian bytes, five bytes in all whatever the
        /// value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"hpPercent", DataFormat = DataFormat.FixedSize)]
        public float hpPercent
        {
            get { return this._hpPercent; }

            set { this._hpPercent = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"rewardState", DataFormat = DataFormat.TwosComplement)]
        public int rewardState
        {
            get { return this._rewardState; }

            set { this._rewardState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This class has no members, so it serializes to an empty payload unless extension data was
    /// attached to it. Its type is its only content.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CReqUnionInstanceList1914")]
    public class CReqUnionInstanceList1914 : IExtensible
    {
        private IExtension extensionObject;
        public CReqUnionInstanceList1914()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"SRspUnionInstanceList1915")]
    public class SRspUnionInstanceList1915 : IExtensible
    {
        /// <summary>
        /// Each SimpleUnionInstanceInfo is written as a separate length-delimited field 1, and an
        /// empty list writes nothing. process, remainTime and openState are required and always
        /// follow.
        /// </summary>
        private readonly List<SimpleUnionInstanceInfo> _simpleInfo = new List<SimpleUnionInstanceInfo>();

        private int _process;

        private long _remainTime;

        private int _openState;

        private IExtension extensionObject;

        public SRspUnionInstanceList1915()
        {
        }

        [ProtoMember(1, Name = @"simpleInfo", DataFormat = DataFormat.Default)]
        public List<SimpleUnionInstanceInfo> simpleInfo
        {
            get { return this._simpleInfo; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"process", DataFormat = DataFormat.TwosComplement)]
        public int process
        {
            get { return this._process; }

            set { this._process = value; }
        }

        /// <summary>
        /// A long with TwosComplement is a plain 64-bit varint. For example, 300 encodes as 18 AC
        /// 02, and any negative value takes ten bytes after the tag.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"remainTime", DataFormat = DataFormat.TwosComplement)]
        public long remainTime
        {
            get { return this._remainTime; }

            set { this._remainTime = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"openState", DataFormat = DataFormat.TwosComplement)]
        public int openState
        {
            get { return this._openState; }

            set { this._openState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The only member is a required instanceId, so a populated message is tag 08 followed by the
    /// id's varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CReqUnionInstanceDetail1916")]
    public class CReqUnionInstanceDetail1916 : IExtensible
    {
        private int _instanceId;
        private IExtension extensionObject;

        public CReqUnionInstanceDetail1916()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Members 1 to 5 are required, 6 is an optional string and 7 is a repeated int list.
    /// reawardReceived is declared fifth among the fields but numbered last, and only the number
    /// counts on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SRspUnionInstanceDetail1917")]
    public class SRspUnionInstanceDetail1917 : IExtensible
    {
        private int _instanceId;
        private int _state;
        private float _hpPercent;
        private int _process;
        private readonly List<int> _reawardReceived = new List<int>();

        private int _killReward;
        /// <summary>
        /// This initializer matches the DefaultValue on whoKillName. When no field 6 arrives, the
        /// property keeps this initial value instead of becoming null, and a value equal to it is
        /// not written.
        /// </summary>
        private string _whoKillName = "";

        private IExtension extensionObject;

        public SRspUnionInstanceDetail1917()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return this._state; }

            set { this._state = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"hpPercent", DataFormat = DataFormat.FixedSize)]
        public float hpPercent
        {
            get { return this._hpPercent; }

            set { this._hpPercent = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"process", DataFormat = DataFormat.TwosComplement)]
        public int process
        {
            get { return this._process; }

            set { this._process = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"killReward", DataFormat = DataFormat.TwosComplement)]
        public int killReward
        {
            get { return this._killReward; }

            set { this._killReward = value; }
        }

        [ProtoMember(6, IsRequired = false, Name = @"whoKillName", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string whoKillName
        {
            get { return this._whoKillName; }

            set { this._whoKillName = value; }
        }

        /// <summary>
        /// These ints are not packed, so [1, 2] encodes as 38 01 38 02. Duplicates are kept in the
        /// order they were sent.
        /// </summary>
        [ProtoMember(7, Name = @"reawardReceived", DataFormat = DataFormat.TwosComplement)]
        public List<int> reawardReceived
        {
            get { return this._reawardReceived; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// instanceId and type are required and always written. processReward is omitted when it is 0,
    /// so a request with processReward set to 0 and one that never set it produce identical bytes.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CReceiveUnionInstanceReward1918")]
    public class CReceiveUnionInstanceReward1918 : IExtensible
    {
        private int _instanceId;
        private int _type;
        private int _processReward;
        private IExtension extensionObject;

        public CReceiveUnionInstanceReward1918()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return this._type; }

            set { this._type = value; }
        }

        /// <summary>
        /// When field 3 is absent, the reader leaves processReward at the int default of 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"processReward", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int processReward
        {
            get { return this._processReward; }

            set { this._processReward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Only rst is required; the other three ints are optional with default 0. A reply with rst = 1
    /// and everything else at 0 therefore encodes as just 08 01.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SReceiveUnionInstanceReward1919")]
    public class SReceiveUnionInstanceReward1919 : IExtensible
    {
        private int _rst;
        private int _instanceId;
        private int _type;
        private int _processReward;
        private IExtension extensionObject;

        public SReceiveUnionInstanceReward1919()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"rst", DataFormat = DataFormat.TwosComplement)]
        public int rst
        {
            get { return this._rst; }

            set { this._rst = value; }
        }

        /// <summary>
        /// This field and fields 3 and 4 come back as 0 whenever the sender left them at 0, so a
        /// reader cannot tell them apart from fields that were never sent.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return this._type; }

            set { this._type = value; }
        }

        [ProtoMember(4, IsRequired = false, Name = @"processReward", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int processReward
        {
            get { return this._processReward; }

            set { this._processReward = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
	
	/// <summary>
	/// The only member is a required instanceId. SUnionInstanceEmbolden1921 carries an instanceId
	/// as its field 1 too, along with rst and emboldenCount.
	/// </summary>
	[Serializable, ProtoContract(Name = @"CUnionInstanceEmbolden1920")]
    public class CUnionInstanceEmbolden1920 : IExtensible
    {
        private int _instanceId;
        private IExtension extensionObject;

        public CUnionInstanceEmbolden1920()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All three ints are required, so the payload always has fields 1, 2 and 3, even when
    /// emboldenCount is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SUnionInstanceEmbolden1921")]
    public class SUnionInstanceEmbolden1921 : IExtensible
    {
        private int _instanceId;
        private int _rst;
        private int _emboldenCount;
        private IExtension extensionObject;

        public SUnionInstanceEmbolden1921()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"rst", DataFormat = DataFormat.TwosComplement)]
        public int rst
        {
            get { return this._rst; }

            set { this._rst = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"emboldenCount", DataFormat = DataFormat.TwosComplement)]
        public int emboldenCount
        {
            get { return this._emboldenCount; }

            set { this._emboldenCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// hp is field 1 with FixedSize, so it is written as tag 0D plus four bytes. instanceId follows
    /// as field 2 with tag 10 and a varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SUnionInstanceBossHpMsg1922")]
    public class SUnionInstanceBossHpMsg1922 : IExtensible
    {
        private float _hp;
        private int _instanceId;
        private IExtension extensionObject;

        public SUnionInstanceBossHpMsg1922()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"hp", DataFormat = DataFormat.FixedSize)]
        public float hp
        {
            get { return this._hp; }

            set { this._hp = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
        public int instanceId
        {
            get { return this._instanceId; }

            set { this._instanceId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// Each row has five required members, followed by job and career as optional ints that are
    /// left out of the payload when they are 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MemberUnionInstenceProcess")]
    public class MemberUnionInstenceProcess : IExtensible
    {
        private int _roleId;
        /// <summary>
        /// Unlike whoKillName in SRspUnionInstanceDetail1917, _name has no initializer. It stays
        /// null on a new instance until it is assigned or filled by deserialization.
        /// </summary>
        private string _name;
        private int _process;
        private int _powerRankLevel;
        private int _level;
        private int _job;
        private int _career;
        private IExtension extensionObject;

        public MemberUnionInstenceProcess()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return this._roleId; }

            set { this._roleId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"process", DataFormat = DataFormat.TwosComplement)]
        public int process
        {
            get { return this._process; }
            set { this._process = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return this._powerRankLevel; }
            set { this._powerRankLevel = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return this._level; }
            set { this._level = value; }
        }

        /// <summary>
        /// A reader that receives no field 6 leaves job at 0, so 0 stands both for a real value and
        /// for absence. The same holds for career as field 7.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"job", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int job
        {
            get { return this._job; }
            set { this._job = value; }
        }

        [ProtoMember(7, IsRequired = false, Name = @"career", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int career
        {
            get { return this._career; }
            set { this._career = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Like CReqUnionInstanceList1914, this class has no members and writes nothing except any
    /// extension data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CReqUnionInstanceProcessList1923")]
    public class CReqUnionInstanceProcessList1923 : IExtensible
    {
        private IExtension extensionObject;

        public CReqUnionInstanceProcessList1923()
        {
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The getter-only list is filled by appending, with one length-delimited field 1 per member
    /// row. The message has no other content.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SRspUnionInstanceProcessList1924")]
    public class SRspUnionInstanceProcessList1924 : IExtensible
    {
        private readonly List<MemberUnionInstenceProcess> _processInfo = new List<MemberUnionInstenceProcess>();
        private IExtension extensionObject;

        public SRspUnionInstanceProcessList1924()
        {
        }

        [ProtoMember(1, Name = @"processInfo", DataFormat = DataFormat.Default)]
        public List<MemberUnionInstenceProcess> processInfo
        {
            get { return this._processInfo; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This row shares roleId, name, powerRankLevel, level, job and career with
    /// MemberUnionInstenceProcess, but numbers them differently after name. rank 3 and hurt 4 come
    /// next here, which moves powerRankLevel to 5, level to 6, job to 7 and career to 8, so the two
    /// row types cannot be read as each other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UnionInstanceHurtInfo")]
    public class UnionInstanceHurtInfo : IExtensible
    {

        private int _roleId;
        private string _name;
        private int _rank;
        /// <summary>
        /// hurt is a long, so it holds values beyond int range.
        /// </summary>
        private long _hurt;
        private int _powerRankLevel;
        private int _level;
        private int _job;
        private int _career;
        private IExtension extensionObject;

        public UnionInstanceHurtInfo()
        {
        }

        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return this._roleId; }

            set { this._roleId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return this._name; }

            set { this._name = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return this._rank; }

            set { this._rank = value; }
        }

        /// <summary>
        /// As a 64-bit varint, hurt = 5000000000 takes five bytes after the tag 20, because the
        /// value needs 33 bits and each varint byte carries seven of them.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"hurt", DataFormat = DataFormat.TwosComplement)]
        public long hurt
        {
            get { return this._hurt; }

            set { this._hurt = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return this._powerRankLevel; }
            set { this._powerRankLevel = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return this._level; }
            set { this._level = value; }
        }

        /// <summary>
        /// job and career are optional here, unlike the six required members above, so a row can
        /// omit them and still be complete.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"job", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int job
        {
            get { return this._job; }
            set { this._job = value; }
        }

        [ProtoMember(8, IsRequired = false, Name = @"career", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int career
        {
            get { return this._career; }
            set { this._career = value; }
        }

        /// <summary>
        /// This uses the same lazily created extension store as the other contracts, so a row
        /// received with fields this class does not declare keeps those fields when it is written
        /// back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
