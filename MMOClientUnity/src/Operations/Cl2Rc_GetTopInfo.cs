/*
 * Requests the player leaderboard and fills Rc.Instance.Top5Info with the five leading players,
 * the user's own place, and the players just above and below it. OnStart always rewrites the five
 * top slots and sets Inited. The user's own place and its neighbours are written only when the
 * reply reports success.
 */
using System;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента информации о топе игроков и его позиции в нём
    /// </summary>
    public class Cl2Rc_GetTopInfo : MMO.Common.Operations.Cl2Rc_GetTopInfo
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetTopInfo.Request, Cl2Rc_GetTopInfo.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetTopInfo.Request(), new Cl2Rc_GetTopInfo.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // xp is reset to -1 before the success check. After a failed reply MyPos.xp is
                // therefore -1, while MyPos name and pos and both neighbours keep their previous
                // values.
                Rc.Instance.Top5Info.MyPos.xp = -1;
                if (Response.m_success)
                {
                    Rc.Instance.Top5Info.MyPos.name = Rc.Instance.UserName;
                    Rc.Instance.Top5Info.MyPos.pos = Response.m_myPos;
                    Rc.Instance.Top5Info.MyPos.xp = Response.m_myXp;

                    Rc.Instance.Top5Info.RelativeTop.name = Response.m_myMinusOneName;
                    // Neighbour positions are derived from the user's own position. With m_myPos
                    // 10, RelativeTop gets pos 9 and RelativeBottom gets pos 11, while their names
                    // and xp come from the reply.
                    Rc.Instance.Top5Info.RelativeTop.pos = Response.m_myPos - 1;
                    Rc.Instance.Top5Info.RelativeTop.xp = Response.m_myMinusOneXp;
                    
                    Rc.Instance.Top5Info.RelativeBottom.name = Response.m_myPlusOneName;
                    Rc.Instance.Top5Info.RelativeBottom.pos = Response.m_myPos + 1;
                    Rc.Instance.Top5Info.RelativeBottom.xp = Response.m_myPlusOneXp;
                }

                // Slots 0 to 4 get the fixed positions 1 to 5 and are rebuilt on every reply,
                // including a failed one.
                Rc.Instance.Top5Info.Top5[0] = new TopPlayersItem(Response.m_topName1, 1, Response.m_topXp1);
                Rc.Instance.Top5Info.Top5[1] = new TopPlayersItem(Response.m_topName2, 2, Response.m_topXp2);
                Rc.Instance.Top5Info.Top5[2] = new TopPlayersItem(Response.m_topName3, 3, Response.m_topXp3);
                Rc.Instance.Top5Info.Top5[3] = new TopPlayersItem(Response.m_topName4, 4, Response.m_topXp4);
                Rc.Instance.Top5Info.Top5[4] = new TopPlayersItem(Response.m_topName5, 5, Response.m_topXp5);

                // Inited becomes true after any reply, including one where m_success is false.
                Rc.Instance.Top5Info.Inited = true;
                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            rc.RequestOperation(EType.Cl2Rc_GetTopInfo, handler, callback);
            return handler;
        }
    }
}
