/*
 * Holds the leaderboard view: single entries with position, name and XP, and a TopPlayers
 * container for the top five and the entries around the player. TryUpdateData records the request
 * time and sends Cl2Rc_GetTopInfo. onUpdateData is raised only when that operation completes
 * successfully.
 */
using System;
using UnityEngine;

namespace MMO.Client.Unity.Reseption
{
    public class TopPlayersItem
    {
        public int pos;
        public string name;
        public int xp;

        public TopPlayersItem()
        {
            
            }
        public TopPlayersItem(string _name, int _pos, int _xp)
        {
            name = _name;
            pos = _pos;
            xp = _xp;
        }
    }

    public class TopPlayers
    {
        public bool Inited { get; set; }
        private float m_oldUpdateTime = 0;
        public TopPlayersItem[] Top5
        {
            get
            {
                return m_top5PLayers;
            }
        }
        public TopPlayersItem RelativeTop
        {
            get
            {
                return m_relativeMyTop;
            }
        }
        public TopPlayersItem RelativeBottom
        {
            get
            {
                return m_relativeMyBottom;
            }
        }
        public TopPlayersItem MyPos
        {
            get
            {
                return m_myPos;
            }
        }
        public System.Action onUpdateData;
        public float DataTime
        {
            get
            {
                return m_oldUpdateTime;
            }
        }

        /// <summary>
        /// The five slots stay null until filled, while the other entries start as empty items.
        /// </summary>
        TopPlayersItem[] m_top5PLayers = new TopPlayersItem[5];
        TopPlayersItem m_relativeMyTop = new TopPlayersItem();
        TopPlayersItem m_myPos = new TopPlayersItem();
        TopPlayersItem m_relativeMyBottom = new TopPlayersItem();

        /// <summary>
        /// DataTime therefore reflects when the request was sent, not when a reply came back.
        /// </summary>
        public void TryUpdateData(Rc rc)
        {
            m_oldUpdateTime = Time.time;
            Operations.Cl2Rc_GetTopInfo.SendRequest(rc, OnReciveData);
        }

        /// <summary>
        /// Failures and a missing subscriber are ignored without any notice.
        /// </summary>
        void OnReciveData(Common.IOperationHandler handler, Common.EOpRet opRet)
        {
            if (opRet == Common.EOpRet.SUCCESS && onUpdateData != null)
                onUpdateData();
        }
    }
}
