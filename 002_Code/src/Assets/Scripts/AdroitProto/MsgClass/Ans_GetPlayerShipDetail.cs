/*
 * Carries the full detail of one ship as protobuf fields 1 to 6: its dock and class as required
 * integers, lists of gun and officer entries, and optional status and aircraft blocks. Both lists
 * always exist, as empty lists if nothing was sent, while the two nested blocks stay null unless
 * the message supplied them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MsgClass
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Ans_GetPlayerShipDetail")]
    public class Ans_GetPlayerShipDetail : global::ProtoBuf.IExtensible
    {
        public Ans_GetPlayerShipDetail() {}
        
		/// <summary>
		/// Fields 1 and 2 are required and always written, including a value of 0.
		/// </summary>
		private int _dock;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dock
        {
            get { return _dock; }
            set { _dock = value; }
        }
		private int _shipClass;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shipClass
        {
            get { return _shipClass; }
            set { _shipClass = value; }
        }
        /// <summary>
        /// The reference is read-only, and protobuf-net appends each decoded gun entry to this
        /// instance, so deserializing into a reused object adds to the entries already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerShipGunInfo> _shipGunInfos = new global::System.Collections.Generic.List<PlayerShipGunInfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"shipGunInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerShipGunInfo> shipGunInfos
        {
            get { return _shipGunInfos; }
        }
  
        /// <summary>
        /// Uses the same officer message type as the officer-list reply, so both replies share the
        /// per-officer layout.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerOfficerInfo> _officerInfo = new global::System.Collections.Generic.List<PlayerOfficerInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerOfficerInfo> officerInfo
        {
            get { return _officerInfo; }
        }
  
		/// <summary>
		/// Optional nested message; null means field 5 was absent, and a null value is not sent.
		/// </summary>
		private PlayerShipStatusInfo _statusInfo = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"statusInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerShipStatusInfo statusInfo
        {
            get { return _statusInfo; }
            set { _statusInfo = value; }
        }
		/// <summary>
		/// Optional nested message whose default and skip value are both null, so field 6 appears
		/// only when a block is assigned.
		/// </summary>
		private PlayerShipPlaneInfo _playerShipPlaneInfo = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"playerShipPlaneInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerShipPlaneInfo playerShipPlaneInfo
        {
            get { return _playerShipPlaneInfo; }
            set { _playerShipPlaneInfo = value; }
        }
        /// <summary>
        /// Holds fields with unknown numbers read from the wire, created only when asked for, so
        /// those fields survive a read-and-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
