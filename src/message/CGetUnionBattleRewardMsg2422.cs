/*
 * Client request to claim a union-battle reward, identified by one required varint. protobuf-net
 * writes the field even at 0, and a negative value costs ten bytes as a two's-complement varint.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 领取仙盟战奖励 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CGetUnionBattleRewardMsg2422")]
    public class CGetUnionBattleRewardMsg2422 : IExtensible
    {
        private int _winningNum;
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
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
