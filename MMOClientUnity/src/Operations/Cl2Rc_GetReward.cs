/*
 * Claims a reward by its token. On success the handler refreshes the player's gold, money and
 * experience from the reply, then removes the claimed reward and its parent from the Rewards list
 * of Rc. SendRequest queues the request and then calls Rc.ClearRewardsCash straight away.
 */
using System;
using System.Collections.Generic;
using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    /// <summary>
    /// Запрос от клиента на получение награды
    /// </summary>
    public class Cl2Rc_GetReward : MMO.Common.Operations.Cl2Rc_GetReward
    {
        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_GetReward.Request, Cl2Rc_GetReward.Response>
        {
            Rc m_rc;

            public Handler(Rc rc)
                : base(new Cl2Rc_GetReward.Request(), new Cl2Rc_GetReward.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                // On failure the balances and the Rewards list stay as they were. On success the
                // three values are replaced, not added to.
                if (Response.m_success)
                {
                    m_rc.Golds = Response.m_gold;
                    m_rc.Money = Response.m_money;
                    m_rc.Xp = Response.m_xp;

                    // Each of the two loops removes at most one entry, the first whose m_token
                    // matches, and breaks at once so the foreach does not continue over the
                    // changed list. For example, claiming token "a" with parent "p" removes the
                    // "a" entry and then the "p" entry. A parent token that matches nothing
                    // removes nothing more.
                    foreach (MMO.Common.NetData.Rc2Cl_HaveReward info in m_rc.Rewards)
                    {
                        if (info.m_token == Request.m_token)
                        {
                            m_rc.Rewards.Remove(info);
                            break;
                        }
                    }
                    foreach (MMO.Common.NetData.Rc2Cl_HaveReward info in m_rc.Rewards)
                    {
                        if (info.m_token == Response.m_parentToken)
                        {
                            m_rc.Rewards.Remove(info);
                            break;
                        }
                    }
                }

                return EOpRet.SUCCESS;
            }
        }

        public static Handler SendRequest(Rc rc, string token, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_token = token;

            rc.RequestOperation(EType.Cl2Rc_GetReward, handler, callback);

            // Called on every send, right after the request is queued, whatever the eventual
            // result.
            rc.ClearRewardsCash();

            return handler;
        }
    }
}
