/*
 * Groups two lists of GoalState, goalState and growState, with an optional giftState,
 * periodGoalsId and endtime, as protobuf fields 1 to 5. Instances arrive as entries of the info
 * list in SSendSevenGoalInfoMsg1379. The lists are filled in place, and the scalars are omitted
 * while at their defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SevenGoalsInfo")]
    public class SevenGoalsInfo : IExtensible
    {
        /// <summary>
        /// Both lists share the GoalState contract, so each element carries id, process and state
        /// whichever list it is in.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::message.GoalState> _goalState = new global::System.Collections.Generic.List<global::message.GoalState>();
        private readonly global::System.Collections.Generic.List<global::message.GoalState> _growState = new global::System.Collections.Generic.List<global::message.GoalState>();
        /// <summary>
        /// Backing fields are declared in a different order from their tags: giftState is 3,
        /// periodGoalsId 4 and endtime 5.
        /// </summary>
        private int _periodGoalsId;
	    private long _endtime;
	    private SevenGoalsGiftState _giftState;
        private IExtension extensionObject;
        public SevenGoalsInfo() { }

        [global::ProtoBuf.ProtoMember(1, Name = @"goalState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.GoalState> goalState
        {
            get { return _goalState; }
        }
        [global::ProtoBuf.ProtoMember(2, Name = @"growState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.GoalState> growState
        {
            get { return _growState; }
        }

        /// <summary>
        /// DefaultValue(null) lets protobuf-net skip this field while it holds null. Its contents
        /// follow SevenGoalsGiftState's own contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"giftState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SevenGoalsGiftState giftState
        {
            get { return _giftState; }
            set { _giftState = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"periodGoalsId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int periodGoalsId
        {
            get { return _periodGoalsId; }
            set { _periodGoalsId = value; }
        }

        /// <summary>
        /// A 64-bit varint; negative values take ten bytes. 0 is omitted, so a reader sees 0 for an
        /// unset endtime.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"endtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long endtime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }

        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
