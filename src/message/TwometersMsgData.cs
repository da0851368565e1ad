/*
 * Declares protobuf-net data contracts with no behaviour of their own. They cover messages keyed
 * by an int roleId, one carrying a MailInfo list with an isLogin flag, two carrying a string
 * mailId, and a pair whose second message returns lists of the TimeLimitConfig and TimeLimitTask
 * records defined here. The serializer builds each class through its parameterless constructor,
 * assigns scalars and appends to the getter-only lists. Optional members with a DefaultValue are
 * skipped on the wire when they equal that value, while required members are always written. Each
 * class stores fields with unrecognised tags in its own extension object.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using ProtoBuf;

    [ProtoContract(Name = "CCheckReqContactValid1677")]
    [Serializable]
    public class CCheckReqContactValid1677: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Required varint, so roleId is sent even when 0.
        /// </summary>
        private int _roleId;
        
        private ProtoBuf.IExtension extensionObject;
        public CCheckReqContactValid1677()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return this._roleId; }
            set { this._roleId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SCheckReqContactValidRsp1678")]
    [Serializable]
    public class SCheckReqContactValidRsp1678: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// rst is required while roleId is optional. A message can carry only rst, and roleId then
        /// reads back as 0, the same as when it is explicitly zero.
        /// </summary>
        private int _rst;
        
        private int _roleId;
        
        private ProtoBuf.IExtension extensionObject;
        public SCheckReqContactValidRsp1678()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="rst", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int rst
        {
            get { return this._rst; }
            set { this._rst = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SAddGiftMailMsg1679")]
    [Serializable]
    public class SAddGiftMailMsg1679: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated nested message: each MailInfo is written length-prefixed under tag 1 in list
        /// order. The list is created here, so it is empty rather than null when no gift is sent.
        /// </summary>
        private readonly System.Collections.Generic.List<message.MailInfo> _gift = new List<message.MailInfo>();
        private bool _isLogin;
        
        private ProtoBuf.IExtension extensionObject;
        public SAddGiftMailMsg1679()
        {
        }

        [ProtoBuf.ProtoMember(1, Name="gift", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.MailInfo> gift
        {
            get { return this._gift; }
        }

        /// <summary>
        /// Optional bool with a DefaultValue of false. A false isLogin is never written, so only
        /// true shows up on the wire, and a missing tag reads back as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isLogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isLogin
        {
            get { return _isLogin; }
            set { _isLogin = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "CTakeGiftAndThanksMsg1680")]
    [Serializable]
    public class CTakeGiftAndThanksMsg1680: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// The initializer matches the DefaultValue on content. An unset content is omitted when
        /// writing, and a message without tag 1 deserializes to the same value an unset instance
        /// holds.
        /// </summary>
        private string _content = "";
        /// <summary>
        /// mailId has no initializer, so it holds null until assigned, even though its tag is
        /// marked required.
        /// </summary>
        private string _mailId;
        
        private ProtoBuf.IExtension extensionObject;
        public CTakeGiftAndThanksMsg1680()
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// A string on tag 2, encoded as length-prefixed UTF-8 by DataFormat.Default.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="mailId", DataFormat=ProtoBuf.DataFormat.Default)]
        public string mailId
        {
            get { return this._mailId; }
            set { this._mailId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "STakeGiftAndThanksResult1681")]
    [Serializable]
    public class STakeGiftAndThanksResult1681: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Uses the same tag 2 for mailId as CTakeGiftAndThanksMsg1680. Tag 1 here is the bool
        /// result, where that class has the string content.
        /// </summary>
        private bool _result;
        private string _mailId;
        
        private ProtoBuf.IExtension extensionObject;
        public STakeGiftAndThanksResult1681()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="result", DataFormat=ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="mailId", DataFormat=ProtoBuf.DataFormat.Default)]
        public string mailId
        {
            get { return this._mailId; }
            set { this._mailId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// All six members are required and none has a DefaultValue, so every entry in configData
    /// writes all six fields. The three string members start null until set.
    /// </summary>
    [ProtoContract(Name = "TimeLimitConfig")]
    [Serializable]
    public class TimeLimitConfig: ProtoBuf.IExtensible
    {
        
        private int _id;
        private int _sort;
        private int _point;
        /// <summary>
        /// described and reward are free strings here; this class does not parse or check their
        /// contents.
        /// </summary>
        private string _described;
        private string _reward;
        /// <summary>
        /// refresh is a plain int on tag 6 with no range enforced by this class.
        /// </summary>
        private int _refresh;
        
        private ProtoBuf.IExtension extensionObject;
        public TimeLimitConfig()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="sort", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int sort
        {
            get { return this._sort; }
            set { this._sort = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired=true, Name="point", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int point
        {
            get { return this._point; }
            set { this._point = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired=true, Name="described", DataFormat=ProtoBuf.DataFormat.Default)]
        public string described
        {
            get { return this._described; }
            set { this._described = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired=true, Name="reward", DataFormat=ProtoBuf.DataFormat.Default)]
        public string reward
        {
            get { return this._reward; }
            set { this._reward = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired=true, Name="refresh", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int refresh
        {
            get { return this._refresh; }
            set { this._refresh = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Eight required members on tags 1 to 8, in declaration order. The four strings start null,
    /// and the four ints start at 0 and are always written.
    /// </summary>
    [ProtoContract(Name = "TimeLimitTask")]
    [Serializable]
    public class TimeLimitTask: ProtoBuf.IExtensible
    {
        
        private int _id;
        private int _sort;
        private string _conditions;
        private string _described;
        private string _link;
        /// <summary>
        /// oncePoint and maxPoint are independent ints; nothing in this class relates one to the
        /// other or bounds either.
        /// </summary>
        private int _oncePoint;
        private int _maxPoint;
        private int _refresh;
        
        private ProtoBuf.IExtension extensionObject;
        public TimeLimitTask()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="id", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="sort", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int sort
        {
            get { return this._sort; }
            set { this._sort = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired=true, Name="conditions", DataFormat=ProtoBuf.DataFormat.Default)]
        public string conditions
        {
            get { return this._conditions; }
            set { this._conditions = value; }
        }

        [ProtoBuf.ProtoMember(4, IsRequired=true, Name="described", DataFormat=ProtoBuf.DataFormat.Default)]
        public string described
        {
            get { return this._described; }
            set { this._described = value; }
        }

        [ProtoBuf.ProtoMember(5, IsRequired=true, Name="link", DataFormat=ProtoBuf.DataFormat.Default)]
        public string link
        {
            get { return this._link; }
            set { this._link = value; }
        }

        [ProtoBuf.ProtoMember(6, IsRequired=true, Name="oncePoint", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int oncePoint
        {
            get { return this._oncePoint; }
            set { this._oncePoint = value; }
        }

        [ProtoBuf.ProtoMember(7, IsRequired=true, Name="maxPoint", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int maxPoint
        {
            get { return this._maxPoint; }
            set { this._maxPoint = value; }
        }

        [ProtoBuf.ProtoMember(8, IsRequired=true, Name="refresh", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int refresh
        {
            get { return this._refresh; }
            set { this._refresh = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "CReqTimeLimitActDataMsg1682")]
    [Serializable]
    public class CReqTimeLimitActDataMsg1682: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// The only declared member is optional with a default of 0. An instance with id at 0
        /// therefore serializes to an empty body, apart from any retained extension data.
        /// </summary>
        private int _id;
        
        private ProtoBuf.IExtension extensionObject;
        public CReqTimeLimitActDataMsg1682()
        {
        }

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SRspTimeLimitActDataMsg1683")]
    [Serializable]
    public class SRspTimeLimitActDataMsg1683: ProtoBuf.IExtensible
    {
        /// <summary>
        /// configData and taskData are separate repeated fields on tags 1 and 2. They are written
        /// independently, so their lengths need not match, and each may be empty.
        /// </summary>
        private readonly System.Collections.Generic.List<message.TimeLimitConfig> _configData = new List<message.TimeLimitConfig>();
        private readonly System.Collections.Generic.List<message.TimeLimitTask> _taskData = new List<message.TimeLimitTask>();
        private int _id;
        
        private ProtoBuf.IExtension extensionObject;
        public SRspTimeLimitActDataMsg1683()
        {
        }

        [ProtoBuf.ProtoMember(1, Name="configData", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.TimeLimitConfig> configData
        {
            get { return this._configData; }
        }

        [ProtoBuf.ProtoMember(2, Name="taskData", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.TimeLimitTask> taskData
        {
            get { return this._taskData; }
        }

        /// <summary>
        /// Optional int on tag 3: omitted when 0, and read back as 0 when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Same extension hook as the other contracts; the store is allocated only when
        /// protobuf-net asks with createIfMissing true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

}
