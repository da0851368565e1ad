/*
 * Client request for the second arena's state. Its single required varint selects the mode and is
 * written even when it holds 0.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 请求竞技2 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CExpedition2InfoMsg2400")]
    public class CExpedition2InfoMsg2400 : IExtensible
    {
        private int _type;
        private IExtension extensionObject;
        
		/*
		  类型0:跨服1:本服
		*/		
        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Returns the store of unknown fields, which is created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
