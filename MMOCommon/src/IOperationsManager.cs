/*
 * ReturnCode lists result codes for operations. The manager interface registers operations,
 * updates them, and routes requested and responded data by EType.
 */
using MMO.Common.Operations;
using System.Collections.Generic;

namespace MMO.Common
{
    public enum ReturnCode
    {
        Ok = 0,
        Fatal = 1,
        ParameterOutOfRange = 51,
        OperationNotSupported = 52,
        InvalidOperationParameter = 53,
        InvalidOperation = 54,
        ItemAccessDenied = 55,
        InterestAreaNotFound = 56,
        InterestAreaAlreadyExists = 57,
        WorldAlreadyExists = 101,
        WorldNotFound = 102,
        ItemAlreadyExists = 103,
        ItemNotFound = 104,
        OnNoResponce = 105
    }

    public interface IOperationsManager
    {
        bool Register(IOperation op);
        /// <summary>
        /// Register takes the operation itself, while UnRegister takes only its EType.
        /// </summary>
        bool UnRegister(EType eType);

        void Update();

        /// <summary>
        /// Returns response data and reports the outcome through the out ReturnCode.
        /// </summary>
        Dictionary<byte, object> OnOperationRequested(EType eType, Dictionary<byte, object> data, out ReturnCode returnCode);
        bool OnOperationResponsed(EType eType, Dictionary<byte, object> data, ReturnCode returnCode);
    }
}
