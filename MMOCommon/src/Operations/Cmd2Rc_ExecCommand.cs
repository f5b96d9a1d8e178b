/*
 * Operation sending one command string; the response gives a correctness flag and a text string.
 */
using System;
namespace MMO.Common.Operations
{
    public class Cmd2Rc_ExecCommand : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cmd2Rc_ExecCommand; }
        }
        public class Request : OperationData
        {
            public string m_command;
        }
        public class Response:OperationData
        {
            public bool m_bIsCorrect;
            public String m_text;
        }
    }
}
