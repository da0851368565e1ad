/*
 * Carries a required currDays and percent, an optional goalsType, and three repeated lists as
 * protobuf fields 1 to 6. The lists are info of SevenGoalsInfo, periodGlals of PeriodGlals and
 * periodGlalsLib of PeriodGlalsLib. Each list is filled in place while reading and adds nothing to
 * the payload when empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SSendSevenGoalInfoMsg1379")]
    public class SSendSevenGoalInfoMsg1379 : IExtensible
    {
        /// <summary>
        /// currDays and percent have no DefaultValue because they are required, so both are written
        /// even at 0.
        /// </summary>
        private int _currDays;
        private int _percent;
        private int _goalsType;
        /// <summary>
        /// The three lists are readonly with get-only properties. Callers fill them with Add, and a
        /// merge appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::message.SevenGoalsInfo> _info = new global::System.Collections.Generic.List<global::message.SevenGoalsInfo>();
        private readonly global::System.Collections.Generic.List<global::message.PeriodGlals> _periodGlals = new global::System.Collections.Generic.List<global::message.PeriodGlals>();
        private readonly global::System.Collections.Generic.List<global::message.PeriodGlalsLib> _periodGlalsLib = new global::System.Collections.Generic.List<global::message.PeriodGlalsLib>();
        private IExtension extensionObject;
        public SSendSevenGoalInfoMsg1379() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"currDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currDays
        {
            get { return _currDays; }
            set { _currDays = value; }
        }
        /// <summary>
        /// info is tag 2 while its backing field is declared after the scalars. The tag numbers,
        /// not source order, set the wire layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.SevenGoalsInfo> info
        {
            get { return _info; }
        }

        /// <summary>
        /// percent is required, so 0 is still written. Nothing in this type bounds it to any range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int percent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        /// <summary>
        /// Same type and default rule as goalsType in CRequestSevenGoalMsg1378: optional, and
        /// omitted at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"goalsType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int goalsType
        {
            get { return _goalsType; }
            set { _goalsType = value; }
        }
        [global::ProtoBuf.ProtoMember(5, Name = @"periodGlals", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.PeriodGlals> periodGlals
        {
            get { return _periodGlals; }
        }

        [global::ProtoBuf.ProtoMember(6, Name = @"periodGlalsLib", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.PeriodGlalsLib> periodGlalsLib
        {
            get { return _periodGlalsLib; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
