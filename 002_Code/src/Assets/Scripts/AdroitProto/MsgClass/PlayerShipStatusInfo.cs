/*
 * Holds a ship's record counters as seven optional protobuf integers, numbered 1 to 7, each left
 * off the wire when it is 0. It is nested as an optional block inside the ship-detail reply.
 */
using System;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerShipStatusInfo")]
    public class PlayerShipStatusInfo : global::ProtoBuf.IExtensible
    {
        public PlayerShipStatusInfo() {}
        
		/// <summary>
		/// These fields have no initializer, so they start at the int default of 0, which matches
		/// the DefaultValue attribute; a missing field and a value of 0 therefore read back alike.
		/// </summary>
		private int _serviceTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serviceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serviceTime
        {
            get { return _serviceTime; }
            set { _serviceTime = value; }
        }
		/// <summary>
		/// win, loss and equal are independent fields 2 to 4; a ship with 3 wins and no losses or
		/// draws sends only field 2 of the three, because the two zeros are skipped.
		/// </summary>
		private int _win;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }
		private int _loss;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"loss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loss
        {
            get { return _loss; }
            set { _loss = value; }
        }
		private int _equal;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"equal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int equal
        {
            get { return _equal; }
            set { _equal = value; }
        }
		/// <summary>
		/// shipSunk and beSunked are fields 5 and 6, each skipped when its value is 0.
		/// </summary>
		private int _shipSunk;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"shipSunk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int shipSunk
        {
            get { return _shipSunk; }
            set { _shipSunk = value; }
        }
		private int _beSunked;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"beSunked", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int beSunked
        {
            get { return _beSunked; }
            set { _beSunked = value; }
        }
		/// <summary>
		/// An int32 varint; any positive value up to int.MaxValue fits, and 0 is not sent.
		/// </summary>
		private int _lastWinTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lastWinTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastWinTime
        {
            get { return _lastWinTime; }
            set { _lastWinTime = value; }
        }
        /// <summary>
        /// Holds unknown field numbers read from the wire and writes them back on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
