using System.Security.Cryptography;
using System.Text;

namespace MMO.Common.Utils
{
	/// <summary>
	/// Inside MMO.Common.Utils this name hides System.String.
	/// </summary>
	public class String
	{
		// Hash an input string and return the hash as
		// a 32 character hexadecimal string.
		public static string Hash(string source)
		{
			using (MD5 md5Hash = MD5.Create())
			{
				return GetMd5Hash(md5Hash, source);
			}
		}

		/// <summary>
		/// The input is hashed as UTF-8, and a null input throws.
		/// </summary>
		public static string GetMd5Hash(MD5 md5Hash, string input)
		{

			// Convert the input string to a byte array and compute the hash. 
			byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

			// Create a new Stringbuilder to collect the bytes 
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();

			// Loop through each byte of the hashed data  
			// and format each one as a hexadecimal string. 
			for (int i = 0; i < data.Length; i++)
			{
				// "x2" gives two lowercase hex digits per byte, keeping leading zeros.
				sBuilder.Append(data[i].ToString("x2"));
			}

			// Return the hexadecimal string. 
			return sBuilder.ToString();
		}
	}
}
