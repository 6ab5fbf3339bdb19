/*
 * Holds two integers, playerID and reason, as varint protobuf fields 1 and 2. A field left at 0 is
 * not written, so a reader cannot tell an explicit 0 from a value that was never set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_LeaveBattle")]
	public partial class Ans_LeaveBattle : global::ProtoBuf.IExtensible
	{
		private int _playerID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
		private int _reason = default(int);
		/// <summary>
		/// As with playerID, the default 0 is left out on the wire. A negative reason takes ten
		/// bytes, because TwosComplement varints sign-extend to 64 bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
