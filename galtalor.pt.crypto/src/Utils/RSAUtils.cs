/*
 * Creates a new RSA key pair of the requested bit size and writes it as XML. The full key, with
 * private parameters, goes to one path and the public part to the other.
 */
namespace galtalor.pt.crypto.Utils
{
	public class RSAUtils
	{
		public static void GenerateRsa(string privateKeyPath, string publicKeyPath,int size)
		{
			System.IO.FileStream fs = null;
			System.IO.StreamWriter sw = null;
			using (System.Security.Cryptography.RSACryptoServiceProvider RSA = new System.Security.Cryptography.RSACryptoServiceProvider(size))
			{
				try
				{
					// FileMode.Create overwrites a file that already exists at the path.
					fs = new System.IO.FileStream(privateKeyPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
					sw = new System.IO.StreamWriter(fs);
					sw.Write(RSA.ToXmlString(true));
					sw.Flush();
				}
				finally
				{
					// Closes the writer and the stream even when writing fails. The same two
					// variables are then reused for the public key file.
					if (sw != null)
						sw.Close();
					if (fs != null)
						fs.Close();
				}

				try
				{
					fs = new System.IO.FileStream(publicKeyPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
					sw = new System.IO.StreamWriter(fs);
					sw.Write(RSA.ToXmlString(false));
					sw.Flush();
				}
				finally
				{
					if (sw != null)
						sw.Close();
					if (fs != null)
						fs.Close();
				}

				// Clears the key material before the using block ends.
				RSA.Clear();
			}
		}
	}
}
