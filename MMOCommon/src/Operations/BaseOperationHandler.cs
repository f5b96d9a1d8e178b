/*
 * Drives one operation through a fixed call sequence. Start reads the raw peer dictionary through
 * ReadPeerData and then runs OnStart, Update runs OnUpdate, and End runs OnEnd. The client-side
 * handler is given both message objects and fills the response from incoming data. The server-side
 * handler keeps a peer, creates an empty response up front and builds the request from incoming
 * data. Subclasses override the On hooks to act; by default the hooks do nothing and report
 * SUCCESS.
 */
using Salar.Bois;
using System;

namespace MMO.Common.Operations
{
    public abstract class BaseOperationHandler<T_REQUEST, T_RESPONSE> : IOperationHandler
        where T_REQUEST : OperationData
        where T_RESPONSE : OperationData
    {
        protected T_REQUEST m_request;
        protected T_RESPONSE m_response;

        public T_REQUEST Request => m_request;
        public T_RESPONSE Response => m_response;

        public virtual EOpRet OnStart()
        {
            return EOpRet.SUCCESS;
        }

        public virtual EOpRet OnUpdate()
        {
            return EOpRet.SUCCESS;
        }

        public virtual void OnEnd()
        {
        }

        public virtual void OnFauled(ReturnCode code)
        {
        }

        public virtual void OnWaitResponse()
        {
        }

        public virtual OperationData GetResponse()
        {
            return m_response;
        }

        public virtual OperationData GetRequest()
        {
            return m_request;
        }

        /// <summary>
        /// ReadPeerData runs before OnStart, so an OnStart override can rely on the incoming
        /// message already being read from arData.
        /// </summary>
        public EOpRet Start(System.Collections.Generic.Dictionary<byte, object> arData)
        {
            ReadPeerData(arData);

            return OnStart();
        }

        public EOpRet Update()
        {
            return OnUpdate();
        }

        public void End()
        {
            OnEnd();
        }

        public void Dispose()
        {
            
        }

        protected abstract void ReadPeerData(System.Collections.Generic.Dictionary<byte, object> arData);

    }


    public class ClBaseOperationHandler<T_REQUEST, T_RESPONSE> : BaseOperationHandler<T_REQUEST, T_RESPONSE>
                    where T_REQUEST : OperationData
                    where T_RESPONSE : OperationData
    {
        public ClBaseOperationHandler(T_REQUEST req, T_RESPONSE resp)
        {
            m_request = req;
            m_response = resp;
        }

        /// <summary>
        /// m_response must not be null here, because From is called on it to learn the runtime type
        /// to deserialize into.
        /// </summary>
        protected override void ReadPeerData(System.Collections.Generic.Dictionary<byte, object> arData)
        {
            m_response = m_response.From(arData) as T_RESPONSE;
        }
    }

    public class SvBaseOperationHandler<T_REQUEST, T_RESPONSE, T_PEER> : BaseOperationHandler<T_REQUEST, T_RESPONSE>
                    where T_REQUEST : OperationData
                    where T_RESPONSE : OperationData
    {
        protected T_PEER Peer { get; set; }

        public SvBaseOperationHandler(T_PEER peer)
        {
            Peer = peer;
            // T_RESPONSE needs a public parameterless constructor for Activator.CreateInstance.
            m_response = (T_RESPONSE)Activator.CreateInstance(typeof(T_RESPONSE));
        }
        protected override void ReadPeerData(System.Collections.Generic.Dictionary<byte, object> arData)
        {
            // This instance only supplies the runtime type for From, and the result of From then
            // replaces it.
            m_request = (T_REQUEST)Activator.CreateInstance(typeof(T_REQUEST));
            m_request = m_request.From(arData) as T_REQUEST;
        }
    }

}
