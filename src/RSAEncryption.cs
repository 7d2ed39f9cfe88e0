/*
 * Encrypts and decrypts save text with RSA, using a key pair fixed in the class. The data is cut
 * into blocks because one RSA operation takes only one block. Encrypt turns the text into UTF-8
 * bytes, encrypts each block with PKCS#1 v1.5 padding, and joins the cipher blocks into one Base64
 * string; Decipher reverses these steps. Each call builds a new RSA object from the XML key and
 * disposes it afterwards.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档加密：RSA(1024) PKCS#1 v1.5 分段加密后转 Base64
/// </summary>
public static class RSAEncryption
{
    //固定密钥对（含私钥）
    private const string Key = "<RSAKeyValue><Modulus>vHUIuY55sNhmpY2InUQqKvWre73hpoye6Fb+MxPb5KN73XCNduMCDaFj1jLo2q662o1TVG/x4Oc6Ni89+OxyT90wbs2N00sH1Kkex8OvG0pCxgELzmMFfFre7oAyx2jWj/bCFvhlCLHbpvINQm9OqkcJki3vdxLwp+bUgjaw1bk=</Modulus><Exponent>AQAB</Exponent><P>5XL0+BqbUWSjZbXxE1s7HDOxPs2DOU6WVmKEZ9PCXwjoOS5vqgyBnr2igMJtM4oFitO+UkCclzJXxha+UUEI+Q==</P><Q>0kPC5rxTcgN7bzjkvbB98Z2McTVnt2VCOFm0tJ1+uMI5bOSPA4XsawHTONyV+3i0rTp1QevA0058GMfu8zgiwQ==</Q><DP>qkN79QAJcYS0m60/j5WLb4oMZQYr8kKW3NOOXV2ORuddK9GBmzZcmWcvR0z/q9cn9bTa7j5z9N6us5f88l7IQQ==</DP><DQ>0TzvOe+U1nOSpNaoAgAdBJB0jr/Ha2BPqoXSZp4H2dIllTBJBQeDgeT6Da6tbebrXSs8PpJde6mxonNrXQuywQ==</DQ><InverseQ>HVVslxjE9ZWBezfwqTQT7fhqirL7Anl7pP6x8Xk6+mEePLUrXDUValAE96/0CIKhAmnTbXkrTIuvZ2XQiX7U6Q==</InverseQ><D>Vi8jfVBl4HUmhCF0z48Dxb+x25YbosH+TfyypYM4dZg6Jiu51hu8raUX9jYz/QYZV6d3606CjDrSiUMTkUn4gDptLjZ/F4XaiRnvjzNKertvpEqCyRlXspPBb7ieISHhG2L0oCRfqfCla/EFohFyaOdBF6Mz8QDxm0LErszSngE=</D></RSAKeyValue>";

    /// <summary>
    /// 加密：UTF-8 字节按密钥可容纳的长度分段
    /// </summary>
    public static string Encrypt(string text)
    {
        return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), true));
    }

    /// <summary>
    /// 解密：不是本类加密的文本会抛出异常
    /// </summary>
    public static string Decipher(string text)
    {
        return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), false));
    }

    /// <summary>
    /// Shared by both directions; only the block size and the operation depend on encrypt.
    /// </summary>
    private static byte[] Transform(byte[] data, bool encrypt)
    {
        using (RSA rsa = RSA.Create())
        using (MemoryStream ms = new MemoryStream())
        {
            rsa.FromXmlString(Key);
            //PKCS#1 v1.5 每段明文最多 keySize/8 - 11 字节，密文每段 keySize/8 字节
            int block = encrypt ? rsa.KeySize / 8 - 11 : rsa.KeySize / 8;
            for (int i = 0; i < data.Length; i += block)
            {
                // The last block may be shorter than the block size.
                byte[] part = new byte[Math.Min(block, data.Length - i)];
                Array.Copy(data, i, part, 0, part.Length);
                ms.Write(encrypt ? rsa.Encrypt(part, RSAEncryptionPadding.Pkcs1) : rsa.Decrypt(part, RSAEncryptionPadding.Pkcs1));
            }
            return ms.ToArray();
        }
    }
}
