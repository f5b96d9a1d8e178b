/*
 * Message data with a sale token and a vehicle id; the default holds an empty token and vehicle id
 * 0.
 */
namespace MMO.Common.NetData
{
    public class Rc2Cl_StartSale : Data
    {

        public string m_saleToken;
        public int m_vehicleId;
        public override EDataType Type
        {
            get { return EDataType.Rc2Cl_StartSale; }
        }

        public Rc2Cl_StartSale()
            : this("", 0)
        { }

        public Rc2Cl_StartSale(string token, int vehicleId)
        {
            m_saleToken = token;
            m_vehicleId = vehicleId;
        }
    }
}
