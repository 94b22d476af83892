/*
 * Builds an RSA provider loaded with a fixed public key, read from XML, for verifying license
 * signatures.
 */
using System.Security.Cryptography;

namespace LicenseGen
{
	/// <summary>
	/// Supplies the public key used to verify license signatures.
	/// </summary>
	internal static class PublicKey
	{
		private const string kKeyXml = "<RSAKeyValue>\r\n                <Modulus>5o3GYLfa/+vooHAWg2TwxkYdvb/EYALMmvAPzoIE3VeVuUO+1nyYDNj5lsc+yIZuq0z4OfXsRvvpu4UQFUkXExdXX67rPU9KVPZahmt0+1WXPJtJ3+UVBetFowBT1ST7jt49UgmQxzV6io7KyoxdIDD9ep6kJq1WomLQ/kWCPw8=</Modulus>\r\n                <Exponent>AQAB</Exponent>\r\n             </RSAKeyValue>";

		public static RSACryptoServiceProvider Get()
		{
			// Each call creates a separate provider that the caller owns and disposes. With only
			// modulus and exponent imported, it can verify but not sign.
			RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
			provider.FromXmlString(kKeyXml);
			return provider;
		}
	}
}
