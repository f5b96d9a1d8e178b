/*
 * Asks the server to remove a friend by id. When the reply reports success, the handler drops the
 * matching entry from the shared Rc.Instance.Friends collection. OnStart edits Rc.Instance, not
 * the Rc passed to the constructor.
 */
using System;
using System.Collections.Generic;

using MMO.Common.Operations;
using MMO.Client.Unity.Reseption;
using MMO.Common;

namespace MMO.Client.Unity.Operations
{
    public class Cl2Rc_DeleteFriend : MMO.Common.Operations.Cl2Rc_DeleteFriend
    {

        public class Handler : MMO.Common.Operations.ClBaseOperationHandler<Cl2Rc_DeleteFriend.Request, Cl2Rc_DeleteFriend.Response>
        {
            Rc m_rc;
            public Handler(Rc rc)
                : base(new Cl2Rc_DeleteFriend.Request(), new Cl2Rc_DeleteFriend.Response())
            {
                m_rc = rc;
            }

            public override EOpRet OnStart()
            {
                if (Response.m_success)
                {
                    // Only the first friend whose id equals m_friendId is removed. The break right
                    // after Remove stops the foreach before it steps over the changed collection.
                    // A reply id with no match leaves the list as it was.
                    foreach (FriendInfo info in Rc.Instance.Friends)
                    {
                        if (info.id == Response.m_friendId)
                        {
                            Rc.Instance.Friends.Remove(info);
                            break;
                        }
                    }
                }

                return EOpRet.SUCCESS;
            }
        }


        public static Handler SendRequest(Rc rc, int friendId, Action<IOperationHandler, EOpRet> callback = null)
        {
            Handler handler = new Handler(rc);

            handler.Request.m_friendId = friendId;

            rc.RequestOperation(MMO.Common.Operations.EType.Cl2Rc_DeleteFriend, handler, callback);

            return handler;
        }
    }
}
