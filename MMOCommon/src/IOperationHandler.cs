/*
 * Handlers report progress through EOpRet from Start and Update and build request and response
 * data; OperationId is a byte, like the keys of Start's dictionary.
 */
using MMO.Common.Operations;
using System;
using System.Collections.Generic;

namespace MMO.Common
{
    public enum OperationEnvData : byte
    {
        OperationId = 254
    }

    public interface IOperationHandler : IDisposable
    {
        EOpRet Start(Dictionary<byte, object> arData);
        EOpRet Update();
        void End();

        OperationData GetRequest();
        OperationData GetResponse();

        void OnWaitResponse();
        void OnFauled(ReturnCode code);

    }
}
