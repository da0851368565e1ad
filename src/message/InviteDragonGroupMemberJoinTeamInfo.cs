/*
 * Protobuf-net contract wrapping an optional nested NearRoleInfo with three required scalars. The
 * nested message is encoded length-prefixed inside this one under tag 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"InviteDragonGroupMemberJoinTeamInfo")]
    public partial class InviteDragonGroupMemberJoinTeamInfo : IExtensible
    {
        public InviteDragonGroupMemberJoinTeamInfo() { }

        /// <summary>
        /// Starts null and is marked DefaultValue(null), so a null info writes no tag 1. On read it
        /// stays null when the tag is absent, so readers must check for null before using it.
        /// </summary>
        private NearRoleInfo _info = null;
        [ProtoMember(1, IsRequired = false, Name = @"info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public NearRoleInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        private int _joinTeamState;
        [ProtoMember(2, IsRequired = true, Name = @"joinTeamState", DataFormat = DataFormat.TwosComplement)]
        public int joinTeamState
        {
            get { return _joinTeamState; }
            set { _joinTeamState = value; }
        }
        private bool _online;
        /// <summary>
        /// The bool is encoded as a varint, either 0 or 1. Because it is required, false is still
        /// written.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"online", DataFormat = DataFormat.Default)]
        public bool online
        {
            get { return _online; }
            set { _online = value; }
        }
        private int _teamTargetId;
        /// <summary>
        /// A required int, written even when 0, with no check that it matches any other field.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"teamTargetId", DataFormat = DataFormat.TwosComplement)]
        public int teamTargetId
        {
            get { return _teamTargetId; }
            set { _teamTargetId = value; }
        }

        /// <summary>
        /// Lazily created store for unrecognised tags; it stays null until something asks for it
        /// with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
