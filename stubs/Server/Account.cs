// Stands in for the app's server: an account of its sign-in and its practices, kept in the server's own data.
using System;
using System.Security.Cryptography;
using SQLite;

namespace Server
{
    /// <summary>The password is kept as a salted PBKDF2 hash.</summary>
    public class Account
    {
        [PrimaryKey]
        public Guid UserId { get; set; }

        [Unique, Collation("NOCASE")]
        public string Login { get; set; }

        /// <summary>The app's eAppCompteType, as chosen at subscription.</summary>
        public int LoginType { get; set; }
        public byte[] Salt { get; set; }
        public byte[] Hash { get; set; }

        public void SetPassword(string _password)
        {
            Salt = RandomNumberGenerator.GetBytes(16);
            Hash = HashOf(_password, Salt);
        }

        public bool HasPassword(string _password)
        {
            return CryptographicOperations.FixedTimeEquals(Hash, HashOf(_password, Salt));
        }

        private static byte[] HashOf(string _password, byte[] _salt)
        {
            return Rfc2898DeriveBytes.Pbkdf2(_password, _salt, 100000, HashAlgorithmName.SHA256, 32);
        }
    }

    /// <summary>A practice of an account, as the app's Cabinet; given to the account in the server's data.</summary>
    public class Cabinet
    {
        [PrimaryKey]
        public Guid CabinetId { get; set; }

        [Indexed]
        public Guid UserId { get; set; }
        public string Nom { get; set; }
    }
}
