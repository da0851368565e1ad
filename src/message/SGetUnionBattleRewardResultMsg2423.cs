/*
 * Server reply to a union-battle reward claim, echoing the streak count from the request with a
 * success flag. Both fields are required and always written, so a failure arrives as result false,
 * not as a missing field.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 领取仙盟战奖励 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SGetUnionBattleRewardResultMsg2423")]
    public class SGetUnionBattleRewardResultMsg2423 : IExtensible
    {
        /// <summary>
        /// Echoing the count lets the reply be matched to the claim it answers.
        /// </summary>
        private int _winningNum;
        private bool _result;
        private IExtension extensionObject;
        
		/*
		  连胜次数
		*/		
        [ProtoMember(1, IsRequired=true, Name="winningNum", DataFormat=DataFormat.TwosComplement)]
        public int winningNum
        {
            get { return _winningNum; }
            set { _winningNum = value; }
        }
		/*
		  返回结果
		*/		
        [ProtoMember(2, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
