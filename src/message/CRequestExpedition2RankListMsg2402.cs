/*
 * Field-less client request for the second arena's ranking list. The extension object is its only
 * state and holds any unknown fields that arrive.
 */
namespace message
{
    using System;
    using ProtoBuf;

    /// <summary> 请求竞技2排行榜信息 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CRequestExpedition2RankListMsg2402")]
    public class CRequestExpedition2RankListMsg2402 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
