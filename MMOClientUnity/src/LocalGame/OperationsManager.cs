/*
 * Server-side dispatcher for the in-process server. Operations are registered by EType.
 * OnOperationRequested creates a handler for the requested type, runs it on the incoming data, and
 * returns the response dictionary stamped with the caller's operation id so the client can match
 * it. This side does not handle responses: OnOperationResponsed throws.
 */
using System;
using System.Collections.Generic;


using MMO.Common;
using MMO.Common.Operations;

namespace MMO.Client.Unity.LocalGame
{
	/// <summary>
	/// Объект отсылает операции к серверу и получает результаты их выполнения
	/// </summary>
	public class OperationsManager : IOperationsManager
	{
		public bool Register( IOperation op )
		{
			// A duplicate registration is refused and leaves the first operation in place.
			if ( m_arOperations.ContainsKey( op.OpType ) )
			{
				return false;
			}
			
			op.OpManager = this;
			
			m_arOperations[ op.OpType ] = op;
			
			return true;
		}
		
		public bool UnRegister( EType eType )
		{
			if ( m_arOperations.ContainsKey( eType ) == false )
			{
				return false;
			}
			
			m_arOperations[ eType ].OpManager = null;
			
			m_arOperations.Remove( eType );
			
			return true;
		}
		
		public Dictionary<byte, object> OnOperationRequested( EType eType, Dictionary<Byte, Object> data, out ReturnCode returnCode )
		{
			// returnCode moves Fatal → InvalidOperationParameter → Ok as each step passes, so its
			// final value shows how far processing got.
			returnCode = ReturnCode.Fatal;
			if ( m_arOperations.ContainsKey( eType ) == false )
				return GetInvalidOperation( false, data );
			
			using ( IOperationHandler handler = m_arOperations[ eType ].CreateHandler() )
			{
				EOpRet ret = handler.Start( data );
				
				returnCode = ReturnCode.InvalidOperationParameter;
				
				// A failed handler yields a reply that carries only the operation id.
				if ( ret == EOpRet.FAULED )
					return GetInvalidOperation( true, data );
				
				returnCode = ReturnCode.Ok;
				
				OperationData responseData = handler.GetResponse();
				
				// A handler with no response yields null together with Ok.
				if ( responseData == null )
					return null;
				
				Dictionary<Byte, Object> response = responseData.To();
				
				// data must hold the operation id key, or the indexer throws KeyNotFoundException.
				response[OPERATION_ID_PARAM_KEY] = data[OPERATION_ID_PARAM_KEY];
				
				return response;
			}
		}
		
		public bool OnOperationResponsed( EType eType, Dictionary<Byte, Object> data, ReturnCode returnCode )
		{
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Builds a reply holding nothing but the request's operation id.
		/// </summary>
		private Dictionary<byte, object> GetInvalidOperation( bool bIsFauled, Dictionary<Byte, Object> reqData )
		{
			Dictionary<Byte, Object> fRes = new Dictionary<byte, object>();
			
			fRes[OPERATION_ID_PARAM_KEY] = reqData[OPERATION_ID_PARAM_KEY];
			
			return fRes;
		}
		
		public void Update() {}
		
		// private
		
		private const byte OPERATION_ID_PARAM_KEY = (byte)OperationEnvData.OperationId;
		
		private	Dictionary<EType, IOperation>	m_arOperations = new Dictionary<EType, IOperation>();
	}
}
