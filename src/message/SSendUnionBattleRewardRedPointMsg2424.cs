/*
 * Server push of the red-dot hint for the union-battle streak reward. Its single required bool is
 * always written, so an explicit false is sent when no hint is due.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 红点 S→C
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SSendUnionBattleRewardRedPointMsg2424")]
    public class SSendUnionBattleRewardRedPointMsg2424 : IExtensible
    {
        private bool _winningNumStatus;
        private IExtension extensionObject;
        
		/* true代表需要提示 连胜奖励是否可以领取
		  
		*/		
        [ProtoMember(1, IsRequired=true, Name="winningNumStatus", DataFormat=DataFormat.Default)]
        public bool winningNumStatus
        {
            get { return _winningNumStatus; }
            set { _winningNumStatus = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
