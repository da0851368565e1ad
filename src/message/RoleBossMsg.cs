/*
 * Declares four protobuf-net contracts: SEnterRoleBossMsg2747 with bossId and result,
 * SRoleBossHpMsg2748 with a float hp, two ids and an optional long endTime, the empty
 * CBuyRoleBossKeyMsg2749, and SBuyRoleBossKeyMsg2750 with result and num. They carry data only and
 * refer to no other contract.
 */
using System;
using ProtoBuf;
namespace message
{
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SEnterRoleBossMsg2747")]
	public class SEnterRoleBossMsg2747 : ProtoBuf.IExtensible
	{
		public SEnterRoleBossMsg2747() {}
		
		private int _bossId;
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int bossId
		{
			get { return _bossId; }
			set { _bossId = value; }
		}
		private int _result;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SRoleBossHpMsg2748")]
	public class SRoleBossHpMsg2748 : ProtoBuf.IExtensible
	{
		public SRoleBossHpMsg2748() {}
		
		private float _hp;
		/// <summary>
		/// FixedSize writes hp as four little-endian bytes after a one-byte tag, so every value, 0
		/// included, costs five bytes and keeps single-float precision.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = ProtoBuf.DataFormat.FixedSize)]
		public float hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		private int _bossspriteid;
		/// <summary>
		/// bossspriteid and bossId are separate required ints under tags 2 and 3; the contract does
		/// not relate them.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bossspriteid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int bossspriteid
		{
			get { return _bossspriteid; }
			set { _bossspriteid = value; }
		}
		private int _bossId;
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bossId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int bossId
		{
			get { return _bossId; }
			set { _bossId = value; }
		}
		/// <summary>
		/// Unlike the other members, endTime is optional with a default of 0: protobuf-net leaves
		/// tag 4 out when it is 0, and a message without tag 4 reads back as 0, so 0 and absent
		/// look the same.
		/// </summary>
		private long _endTime = default(long);
		/// <summary>
		/// As a long varint it can hold values past the int range; 5,000,000,000, for instance,
		/// takes five bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Empty body, so the type alone identifies this message.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CBuyRoleBossKeyMsg2749")]
	public class CBuyRoleBossKeyMsg2749 : ProtoBuf.IExtensible
	{
		public CBuyRoleBossKeyMsg2749() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SBuyRoleBossKeyMsg2750")]
	public class SBuyRoleBossKeyMsg2750 : ProtoBuf.IExtensible
	{
		public SBuyRoleBossKeyMsg2750() {}
		
		private int _result;
		/// <summary>
		/// result and num are both required, so a reply with num 0 still writes tag 2.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _num;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
