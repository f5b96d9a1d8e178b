using System;
using MMO.Common;

namespace MMO.Client.Unity
{
    /// <summary>
    /// Running operation handler with its finish callback
    /// </summary>
    public struct ActiveOperationData
    {
        public IOperationHandler m_handler;
        public Action<IOperationHandler, EOpRet> m_finishCallback;
    }
}
