/*
 * Server push naming a newly available challenge dungeon type as one required varint, always
 * written even when 0. What each type number means is decided outside this message.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 发送新挑战副本类型 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SSendNewStranscriptTypeMsg2348")]
    public class SSendNewStranscriptTypeMsg2348 : IExtensible
    {
        private int _type;
        private IExtension extensionObject;
        
		/*
		*副本类型
		*/		
        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
