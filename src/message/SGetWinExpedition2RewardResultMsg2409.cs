/*
 * Server reply to a win-streak reward claim, carrying the mode, a streak count and a required
 * success flag.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 领取连胜奖励返回 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SGetWinExpedition2RewardResultMsg2409")]
    public class SGetWinExpedition2RewardResultMsg2409 : IExtensible
    {
        private int _type;
        /// <summary>
        /// Tags jump from 1 to 3, so a field 2 sent by a peer lands in the extension object. The
        /// existing note says this value matters only in local mode, yet it is required and is
        /// written in cross-server replies too.
        /// </summary>
        private int _winNum;
        private bool _result;
        private IExtension extensionObject;
        
		/*
		  类型 0：跨服 1：本服
		*/		
        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
		/*
		  类型1:使用此值
		*/		
        [ProtoMember(3, IsRequired=true, Name="winNum", DataFormat=DataFormat.TwosComplement)]
        public int winNum
        {
            get { return _winNum; }
            set { _winNum = value; }
        }
        [ProtoMember(4, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
