/*
 * Generic BinaryFormatter round-trip for one type T. Serialize casts the object to T, which throws
 * InvalidCastException for other types, and returns the stream's bytes. Deserialize rebuilds the
 * object through AllowedTypesBinder, which limits which types the stream may name.
 */
using System;

using MMO.Common;
using MMO.Common.Operations;
using MMO.Common.NetData;

using ExitGames.Client.Photon;

using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MMO.Client.Unity.LocalGame
{
	public static class CastomSerialization<T>
	{
		public static byte[] Serialize( object customobject )
		{
			T value = (T)customobject;
			
			BinaryFormatter bf = new BinaryFormatter();
			
			using ( MemoryStream ms = new MemoryStream() )
			{
				bf.Serialize( ms, value );
				
				return ms.ToArray();
			}
		}
		
		public static object Deserialize( byte[] customobject )
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new AllowedTypesBinder();
			
			using ( MemoryStream ms = new MemoryStream( customobject ) )
			{
				return bf.Deserialize( ms );
			}
		}
		
		internal sealed class AllowedTypesBinder : SerializationBinder
		{
			public override Type BindToType( string assemblyName, string typeName )
			{
				// Refuses a type that cannot be resolved, or that is none of: T itself, a type
				// from T's assembly, a primitive, or string. For example, an Int32 field passes,
				// while a non-primitive type from another assembly throws SerializationException.
				Type type = Type.GetType( typeName + ", " + assemblyName );
				
				if ( type == null
				    || ( type != typeof( T )
				        && type.Assembly != typeof( T ).Assembly
				        && !type.IsPrimitive
				        && type != typeof( string ) ) )
					throw new SerializationException( "Unexpected type: " + typeName );
				
				return type;
			}
		}
	}
}
