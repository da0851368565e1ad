/*
 * One battle record of the second arena, carried in the record-list response's repeated field. It
 * pairs two role snapshots with the battle time, the role's rank before and after, and the win
 * flag.
 */
namespace message
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="Expedition2Info")]
    public class Expedition2Info : IExtensible
    {
        private Expedition2RoleInfo _roleInfo;
        /// <summary>
        /// Both snapshots are nested Expedition2RoleInfo messages, each written as a
        /// length-prefixed sub-message under its own tag.
        /// </summary>
        private Expedition2RoleInfo _targetInfo;
        /// <summary>
        /// A 64-bit two's-complement varint. This type does not fix its unit, so sender and
        /// receiver must agree on it.
        /// </summary>
        private long _battleTime;
        private int _oldRoleRank;
        /// <summary>
        /// The rank change is the difference of the two ranks. For example, oldRoleRank 12 and
        /// newRoleRank 5 differ by 7, while equal values mean the rank did not move.
        /// </summary>
        private int _newRoleRank;
        /// <summary>
        /// Required bool, always written as varint 0 or 1, so a loss is sent explicitly as false.
        /// </summary>
        private bool _iswin;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired=true, Name="roleInfo", DataFormat=DataFormat.Default)]
        public Expedition2RoleInfo roleInfo
        {
            get { return _roleInfo; }
            set { _roleInfo = value; }
        }
        [ProtoMember(2, IsRequired=true, Name="targetInfo", DataFormat=DataFormat.Default)]
        public Expedition2RoleInfo targetInfo
        {
            get { return _targetInfo; }
            set { _targetInfo = value; }
        }
        [ProtoMember(3, IsRequired=true, Name="battleTime", DataFormat=DataFormat.TwosComplement)]
        public long battleTime
        {
            get { return _battleTime; }
            set { _battleTime = value; }
        }
        [ProtoMember(4, IsRequired=true, Name="oldRoleRank", DataFormat=DataFormat.TwosComplement)]
        public int oldRoleRank
        {
            get { return _oldRoleRank; }
            set { _oldRoleRank = value; }
        }
        [ProtoMember(5, IsRequired=true, Name="newRoleRank", DataFormat=DataFormat.TwosComplement)]
        public int newRoleRank
        {
            get { return _newRoleRank; }
            set { _newRoleRank = value; }
        }
        [ProtoMember(6, IsRequired=true, Name="iswin", DataFormat=DataFormat.Default)]
        public bool iswin
        {
            get { return _iswin; }
            set { _iswin = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
