/*
 * Declares three protobuf-net message contracts that only hold data: the serializer builds each
 * one through its parameterless constructor, assigns the scalar properties and appends decoded
 * entries to the getter-only lists. Each member is identified on the wire by its ProtoMember tag
 * number, not by property name or order, so both sides must agree on these tags. Each class also
 * implements IExtensible, so fields whose tags it does not declare are kept rather than dropped.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using ProtoBuf;

    [ProtoContract(Name = "SSendTimeLimitTaskActivityListMsg1660")]
    [Serializable]
    public class SSendTimeLimitTaskActivityListMsg1660: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Both lists are created here and never replaced, so they are never null. Deserialization
        /// appends to these same instances, and a list is empty when its tag is absent.
        /// </summary>
        private readonly System.Collections.Generic.List<message.TimeLimitTaskInfo> _taskListInfo = new List<message.TimeLimitTaskInfo>();
        private readonly System.Collections.Generic.List<message.TimeLimitActivityInfo> _activityListInfo = new List<message.TimeLimitActivityInfo>();
        private int _currPoint;
        private int _endTime;
        private int _id;
        
        private ProtoBuf.IExtension extensionObject;
        public SSendTimeLimitTaskActivityListMsg1660()
        {
        }

        /// <summary>
        /// Required and without a DefaultValue, so currPoint is always written, even when it is
        /// zero. TwosComplement uses a plain varint, so a negative value takes ten bytes on the
        /// wire.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="currPoint", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int currPoint
        {
            get { return this._currPoint; }
            set { this._currPoint = value; }
        }

        [ProtoBuf.ProtoMember(2, Name="taskListInfo", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.TimeLimitTaskInfo> taskListInfo
        {
            get { return this._taskListInfo; }
        }

        [ProtoBuf.ProtoMember(3, Name="activityListInfo", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.TimeLimitActivityInfo> activityListInfo
        {
            get { return this._activityListInfo; }
        }

        /// <summary>
        /// Optional with a DefaultValue of zero: a zero endTime is left off the wire, and a missing
        /// tag reads back as 0. The receiver therefore cannot tell an unset value from zero. The id
        /// property below behaves the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gives protobuf-net the store for unrecognised fields. With createIfMissing false it
        /// returns whatever extensionObject holds, which may be null; with true it allocates the
        /// store on first use and keeps it in extensionObject.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Holds one required int on tag 1 and an optional int on tag 2. An instance with id left at 0
    /// writes only activityId.
    /// </summary>
    [ProtoContract(Name = "CGetTimeLimitActivityRewardMsg1661")]
    [Serializable]
    public class CGetTimeLimitActivityRewardMsg1661: ProtoBuf.IExtensible
    {
        
        private int _activityId;
        private int _id;
        
        private ProtoBuf.IExtension extensionObject;
        public CGetTimeLimitActivityRewardMsg1661()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="activityId", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int activityId
        {
            get { return this._activityId; }
            set { this._activityId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    /// <summary>
    /// The required bool result is written even when false, as a varint 0; activityId is likewise
    /// always present.
    /// </summary>
    [ProtoContract(Name = "SGetTimeLimitActivityResultMsg1662")]
    [Serializable]
    public class SGetTimeLimitActivityResultMsg1662: ProtoBuf.IExtensible
    {
        
        private int _activityId;
        private bool _result;
        private int _id;
        
        private ProtoBuf.IExtension extensionObject;
        public SGetTimeLimitActivityResultMsg1662()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="activityId", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int activityId
        {
            get { return this._activityId; }
            set { this._activityId = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="result", DataFormat=ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        /// <summary>
        /// This id is on tag 5, and the class declares nothing on tags 3 or 4. The peer must encode
        /// id under 5, not under the next free number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

}
