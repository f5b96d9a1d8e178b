/*
 * Operation sending the id of the weapon to make active; the response defines no fields.
 */
namespace MMO.Common.Operations
{
    public class Cl2Sv_ChangeActiveWeapon : BaseOperation
    {
        public override EType OpType
        {
            get { return EType.Cl2Sv_ChangeActiveWeapon; }
        }
        public class Request : OperationData
        {
            public int m_weaponId;
        }
        public class Response : OperationData
        {
        }
    }
}
