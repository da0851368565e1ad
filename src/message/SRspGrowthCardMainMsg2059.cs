/*
 * Protobuf-net contract whose only field is a repeated list of GrowthCardData messages. Each one
 * is written as a length-delimited tag-1 entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SRspGrowthCardMainMsg2059")]
	public class SRspGrowthCardMainMsg2059 : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and created up front, so cardData is an empty list rather than null when
		/// nothing was received.
		/// </summary>
		private readonly List<GrowthCardData> _cardData = new List<GrowthCardData>();

		public SRspGrowthCardMainMsg2059(){}

		[ProtoMember(1, Name="cardData", DataFormat = DataFormat.Default)]
		public List<GrowthCardData> cardData
		{
			get { return this._cardData; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
