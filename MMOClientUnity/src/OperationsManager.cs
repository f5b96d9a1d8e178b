/*
 * Client-side dispatcher over a Peer. RequestOperation gives each outgoing request a rising id,
 * keeps its handler and callback in m_arActiveOperations, and sends the request parameters through
 * OpCustom. OnOperationResponsed uses the returned id to take out the pending entry and run its
 * handler. With no id, it treats the message as server-initiated and creates a fresh handler from
 * the registered operation. A type must be registered before RequestOperation is called for it, or
 * that call returns false without sending anything.
 */
using System;
using System.Collections.Generic;

using ExitGames.Client.Photon;

using MMO.Common;

using MMO.Client.Unity.Operations;

namespace MMO.Client.Unity
{
    public class OperationsManager : IOperationsManager
    {
        private int m_iNextOperationId;
        private Dictionary<MMO.Common.Operations.EType, IOperation>        m_arOperations = new Dictionary<MMO.Common.Operations.EType,IOperation>();
        private Dictionary<int, ActiveOperationData> m_arActiveOperations = new Dictionary<int, ActiveOperationData>();

        private Peer m_peer;

        public OperationsManager(Peer peer)
        {
            m_peer = peer;
        }

    
        public bool RequestOperation(MMO.Common.Operations.EType eType,
                                        IOperationHandler handler,
                                        Action<IOperationHandler, EOpRet> finishCallback,
                                        bool bReliable = false)
        {
            if (!m_arOperations.ContainsKey(eType))
                return false;

            // The counter is pre-incremented, so ids start at 1, and -1 stays free to mean "no id"
            // in OnOperationResponsed.
            m_iNextOperationId++;
            m_arActiveOperations.Add(m_iNextOperationId, new ActiveOperationData()
            {
                m_finishCallback = finishCallback,
                m_handler = handler
            });

            Dictionary<byte, object> opParam = handler.GetRequest().To();
            opParam[(byte)OperationEnvData.OperationId] = m_iNextOperationId;
            if (m_peer.OpCustom((byte)eType, opParam, bReliable))
                return true;

            // When OpCustom reports failure, the pending entry is removed again, so no later
            // response can match it.
            m_arActiveOperations.Remove(m_iNextOperationId);
            return false;
        }

        #region ServerSide

        public bool Register(IOperation op)
        {
            if (m_arOperations.ContainsKey(op.OpType))
                return false;

            op.OpManager = this;
            m_arOperations[op.OpType] = op;
            return true;
        }

        public bool UnRegister(MMO.Common.Operations.EType eType)
        {
            if (!m_arOperations.ContainsKey(eType))
                return false;

            m_arOperations[eType].OpManager = null;
            m_arOperations.Remove(eType);
            return true;
        }

        public void Update()
        {
            // OnWaitResponse must not remove pending entries, because changing a dictionary while
            // it is enumerated throws InvalidOperationException.
            foreach (KeyValuePair<int, ActiveOperationData> pair in m_arActiveOperations)
                pair.Value.m_handler.OnWaitResponse();
        }


        public Dictionary<byte, object> OnOperationRequested(MMO.Common.Operations.EType eType, Dictionary<byte, object> data, out ReturnCode returnCode)
        {
            throw new NotSupportedException();
        }

        public bool OnOperationResponsed(MMO.Common.Operations.EType eType, Dictionary<byte, object> data, ReturnCode returnCode)
        {
            // A reply without the id key falls through to the server-message branch below.
            int iOperationId = -1;
            if (data.ContainsKey((byte)OperationEnvData.OperationId))
                iOperationId = (int)data[(byte)OperationEnvData.OperationId];

            // find last handler
            IOperationHandler handler = null;
            ActiveOperationData? opData = null;
            if (iOperationId != -1)
            {
                // An unknown id, such as a second reply to a request that already finished,
                // returns false.
                if (!m_arActiveOperations.ContainsKey(iOperationId))
                    return false;
                opData = m_arActiveOperations[iOperationId];
                handler = opData.Value.m_handler;
                // The entry is removed before the handler runs, so it is gone even if the handler
                // throws.
                m_arActiveOperations.Remove(iOperationId);
            }
            else
            {   // may be server message, create new handler
                if (!m_arOperations.ContainsKey(eType))
                    return false;
                handler = m_arOperations[eType].CreateHandler();
            }

            // process response
            using (handler)
            {
                if (returnCode == ReturnCode.Ok)
                {   // just start handler
                    // Runs Start, then calls Update repeatedly until the result is no longer
                    // IN_PROGRESS, then End; the callback receives that final result. Server
                    // messages have a null opData and never get a callback.
                    EOpRet ret = handler.Start(data);

                    // process in more than one step
                    if (ret == EOpRet.IN_PROGRESS)
                        while (ret == EOpRet.IN_PROGRESS)
                            ret = handler.Update();

                    // finish receiving
                    handler.End();
                    if (opData != null && opData.Value.m_finishCallback != null)
                        opData.Value.m_finishCallback(handler, ret);
                }
                else
                {
                    // Non-Ok codes skip Start and report FAULED to the callback.
                    handler.OnFauled(returnCode);
                    if (opData != null && opData.Value.m_finishCallback != null)
                        opData.Value.m_finishCallback(handler, EOpRet.FAULED);
                }
            }
            return true;
        }
        
        #endregion
    }
}
