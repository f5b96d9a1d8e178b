/*
 * Plain data pairing a string token with a vehicle id.
 */
namespace MMO.Client.Unity.Reseption
{
    public class SalesInfo
    {
        public string token;
        public int vehicleId;
    }
}
