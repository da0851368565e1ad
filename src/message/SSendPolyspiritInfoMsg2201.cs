/*
 * Protobuf-net contract with a repeated list of PolyspiritInfo entries and a required bool,
 * hasRedPoint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SSendPolyspiritInfoMsg2201")]
	public class SSendPolyspiritInfoMsg2201 : IExtensible
	{
		private bool _hasRedPoint;
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and never null. Entries are appended in wire order as tag-1 elements are read.
		/// </summary>
		private readonly List<PolyspiritInfo> _info = new List<PolyspiritInfo>();

		public SSendPolyspiritInfoMsg2201(){}

		[ProtoMember(1, Name="info", DataFormat = DataFormat.Default)]
		public List<PolyspiritInfo> info
		{
			get { return this._info; }
		}

		/// <summary>
		/// Required, so a false value is still written as field 2.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name="hasRedPoint", DataFormat = DataFormat.Default)]
		public bool hasRedPoint
		{
			get { return this._hasRedPoint; }
			set { this._hasRedPoint = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
