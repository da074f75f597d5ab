/*
 * The device id sent with every request as authHash: a SHA-256 of the machine and user names,
 * in lowercase hex so it needs no escaping in a URL.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenteVex.Libs
{
    public static class MachineHash
    {
        public static string GetValue()
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
