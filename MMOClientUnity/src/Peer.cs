/*
 * Registers the client's custom wire types with Photon and builds the peer's operations manager.
 * CastomSerialization supplies per-type callbacks that turn a registered value into
 * BinaryFormatter bytes and back, and Peer hands them to RegisterType under fixed one-byte codes.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using ExitGames.Client.Photon;
using MMO.Common;
using MMO.Common.Operations;
using MMO.Common.Mathv;

namespace MMO.Client.Unity
{
    public static class CastomSerialization<T>
    {
        /// <summary>
        /// The argument is cast to T first, so a value of another type throws InvalidCastException
        /// before anything is written.
        /// </summary>
        public static byte[] Serialize(object customobject)
        {
            T value = (T)customobject;
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            
            using (MemoryStream memory = new MemoryStream())
            {
                
                binaryFormatter.Serialize(memory, value);
                return memory.ToArray();
            
            }
        }

        public static object Deserialize(byte[] customobject)
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // Each call uses a fresh formatter whose binder comes from the LocalGame namespace's
            // CastomSerialization<T>.
            binaryFormatter.Binder = new LocalGame.CastomSerialization<T>.AllowedTypesBinder();
            using (MemoryStream memory = new MemoryStream(customobject))
            {

                return binaryFormatter.Deserialize(memory);
      
            }
        }
    }

    public class Peer : PhotonPeer
    {
        /// <summary>
        /// Photon custom type codes, free of the 99 and 118 that Vec4 and Vec3 take.
        /// </summary>
        private enum EDataType : byte
        {
            SItemInfo = 100,
            SGameRoom = 101
        }
    
        OperationsManager m_operationManager;
      
        public OperationsManager OpManager { get { return m_operationManager; } }
        
        public bool IsRc { get; private set; }
        

        /// <summary>
        /// The other end must decode each code as the same type, and codes 100, 101, 118 and 99
        /// have to stay distinct.
        /// </summary>
        public Peer(IPhotonPeerListener listener, ConnectionProtocol protocolType, bool bToRc)
        : base (listener, protocolType)
        {
            RegisterType(typeof(SItemInfo), (byte)EDataType.SItemInfo, CastomSerialization<SItemInfo>.Serialize, CastomSerialization<SItemInfo>.Deserialize);
            RegisterType(typeof(SGameRoomInfo), (byte)EDataType.SGameRoom, CastomSerialization<SGameRoomInfo>.Serialize, CastomSerialization<SGameRoomInfo>.Deserialize);
            RegisterType(typeof(MMO.Common.Mathv.Vec3), (byte)118, CastomSerialization<MMO.Common.Mathv.Vec3>.Serialize, CastomSerialization<MMO.Common.Mathv.Vec3>.Deserialize);
            RegisterType(typeof(MMO.Common.Mathv.Vec4), (byte)99, CastomSerialization<MMO.Common.Mathv.Vec4>.Serialize, CastomSerialization<MMO.Common.Mathv.Vec4>.Deserialize);
            // ChannelCount is copied from NetSettings before the operations manager is built
            // around this peer.
            ChannelCount = NetSettings.ChannelCount;
            m_operationManager = new OperationsManager(this);

            IsRc = bToRc;
        }
    }
}
