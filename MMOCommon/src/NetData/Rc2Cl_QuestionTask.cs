using System;

namespace MMO.Common.NetData
{
    /// <summary>
    /// Сообщение от сервера в геймрум комнату, чтобы  полоьзователь ответил на какой то вопрос
    /// </summary>
    public class Rc2Cl_QuestionTask : Data
    {
        public override EDataType Type { get { return EDataType.Rc2Cl_QuestionTask; } }
        public string m_guid;
        public string m_text;
        public Rc2Cl_QuestionTask()
            : this("", "")
        {
            
        }
        public Rc2Cl_QuestionTask(string guid, string text)
        {
            m_guid = guid;
            m_text = text;
        }
    }
}
