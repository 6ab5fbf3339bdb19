/*
 * Groups three optional int fields with two repeated lists, lastFireGunTime of longs and
 * lastFireGunStatus of bools, into a protobuf-net message. Scalars are skipped at 0, and the lists
 * are filled in place on decode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FireGunInfo")]
	public partial class FireGunInfo : global::ProtoBuf.IExtensible
	{
		private int _bulletA = default(int);
		/// <summary>
		/// bulletA and bulletB are independent fields 1 and 2. Nothing in this class bounds them or
		/// relates them to ammoSetUsing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bulletA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bulletA
		{
			get { return _bulletA; }
			set { _bulletA = value; }
		}
		private int _bulletB = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bulletB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bulletB
		{
			get { return _bulletB; }
			set { _bulletB = value; }
		}
		private int _ammoSetUsing = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ammoSetUsing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ammoSetUsing
		{
			get { return _ammoSetUsing; }
			set { _ammoSetUsing = value; }
		}
		private readonly global::System.Collections.Generic.List<long> _lastFireGunTime = new global::System.Collections.Generic.List<long>();
		/// <summary>
		/// Longs are varint-encoded one per tag, so a value near long.MaxValue takes nine data
		/// bytes while small values take one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"lastFireGunTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<long> lastFireGunTime
		{
			get { return _lastFireGunTime; }
		}
		/// <summary>
		/// The two lists are separate fields, and the class does not keep their lengths equal, so
		/// index i in one need not have a partner in the other.
		/// </summary>
		private readonly global::System.Collections.Generic.List<bool> _lastFireGunStatus = new global::System.Collections.Generic.List<bool>();
		/// <summary>
		/// Each bool is written as a one-byte varint, 0 or 1, after its own tag. False entries are
		/// kept because repeated elements are always written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"lastFireGunStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<bool> lastFireGunStatus
		{
			get { return _lastFireGunStatus; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
