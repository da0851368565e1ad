/*
 * Defines three nested protobuf messages: SSendNowDragonGroupTaskSituation862 holds a required
 * resultCode and a repeated memberlist of GroupMemberTaskInfo, each GroupMemberTaskInfo pairs a
 * required RoleSimpleInfo with a required integer state, and RoleSimpleInfo holds seven required
 * integers and one required string under tags 1 to 8 followed by five optional fields under tags 9
 * to 13. Encoding walks that chain, writing each member entry and its role info as nested messages
 * inside the outer one. Every class keeps its own extension object, so unknown fields are retained
 * at each level independently.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendNowDragonGroupTaskSituation862")]
    public partial class SSendNowDragonGroupTaskSituation862 : global::ProtoBuf.IExtensible
    {
        public SSendNowDragonGroupTaskSituation862() {}
        
        private int _resultCode;
        /// <summary>
        /// Required, so resultCode is always written, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int resultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// Getter-only list: decoded member entries are appended in wire order, and an empty list
        /// writes nothing for tag 2.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GroupMemberTaskInfo> _memberlist = new global::System.Collections.Generic.List<GroupMemberTaskInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"memberlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GroupMemberTaskInfo> memberlist
        {
            get { return _memberlist; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GroupMemberTaskInfo")]
    public partial class GroupMemberTaskInfo : global::ProtoBuf.IExtensible
    {
        public GroupMemberTaskInfo() {}
        
        /// <summary>
        /// There is no initializer, so memberSimpleInfo is null until it is assigned or read; when
        /// tag 1 is decoded into a null field, the serializer creates the RoleSimpleInfo instance.
        /// </summary>
        private RoleSimpleInfo _memberSimpleInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"memberSimpleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoleSimpleInfo memberSimpleInfo
        {
            get { return _memberSimpleInfo; }
            set { _memberSimpleInfo = value; }
        }

        private int _state;
        /// <summary>
        /// Required, so state is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RoleSimpleInfo")]
    public partial class RoleSimpleInfo : global::ProtoBuf.IExtensible
    {
        public RoleSimpleInfo() {}
        
        /// <summary>
        /// Tags 1 to 8 are required, so each of them is written even when it holds 0.
        /// </summary>
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// There is no initializer, so this string is null until it is assigned or read from tag 2.
        /// </summary>
        private string _roleNmae;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roleNmae", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string roleNmae
        {
            get { return _roleNmae; }
            set { _roleNmae = value; }
        }

        private int _roleSex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roleSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleSex
        {
            get { return _roleSex; }
            set { _roleSex = value; }
        }

        private int _roleCarrer;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"roleCarrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleCarrer
        {
            get { return _roleCarrer; }
            set { _roleCarrer = value; }
        }

        private int _campId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }

        private int _battlePower;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _peaklevel;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"peaklevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int peaklevel
        {
            get { return _peaklevel; }
            set { _peaklevel = value; }
        }

        private int _unionId;
        /// <summary>
        /// From here on the fields are optional: unionId defaults to 0 and is omitted on write when
        /// it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }

        /// <summary>
        /// Initialised to "" to match DefaultValue(""), so an empty unionName is omitted on write
        /// and an absent tag 10 reads back as "" rather than null.
        /// </summary>
        private string _unionName = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }

        /// <summary>
        /// DefaultValue(null) with no initializer: a null headInfo writes nothing for tag 11 and
        /// reads back as null when the tag is absent.
        /// </summary>
        private UnionHeadInfo _headInfo;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public UnionHeadInfo headInfo
        {
            get { return _headInfo; }
            set { _headInfo = value; }
        }

        /// <summary>
        /// A long encoded as a plain varint; 0 is omitted on write and an absent tag 12 reads back
        /// as 0.
        /// </summary>
        private long _offlineTime;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"offlineTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long offlineTime
        {
            get { return _offlineTime; }
            set { _offlineTime = value; }
        }

        private int _powerRankLevel;
        /// <summary>
        /// Optional with default 0, so a powerRankLevel of 0 cannot be told apart from an absent
        /// tag 13.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
  
        /// <summary>
        /// Each class has its own extension field, so unknown fields found inside a nested role
        /// info stay with that RoleSimpleInfo instance rather than with the outer message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
