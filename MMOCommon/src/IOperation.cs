/*
 * An operation names its EType, holds its manager and creates handlers.
 */
using MMO.Common.Operations;
using System;

namespace MMO.Common
{
    public interface IOperation : IDisposable
    {
        EType OpType { get; }

        IOperationsManager OpManager { get; set; }

        IOperationHandler CreateHandler();
    }
}
