/*
 * Client request to claim a win-streak reward. The first field chooses the mode and decides how
 * the receiver reads the second: a season id in cross-server mode, an entry index in local mode.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 领取连胜奖励 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CGetWinExpedition2RewardMsg2408")]
    public class CGetWinExpedition2RewardMsg2408 : IExtensible
    {
        private int _type;
        /// <summary>
        /// Required like type, so a 0 here is still written rather than dropped, and both fields
        /// are always present on the wire.
        /// </summary>
        private int _indexNoOrWinNun;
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
		  类型0:跨服使用 赛季Id 1:本服使用 项数
		*/		
        [ProtoMember(2, IsRequired=true, Name="indexNoOrWinNun", DataFormat=DataFormat.TwosComplement)]
        public int indexNoOrWinNun
        {
            get { return _indexNoOrWinNun; }
            set { _indexNoOrWinNun = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
