using System;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The account the server signed in (Account/Login) or created (Account/Subscribe).
    /// </summary>
    public class LoginResult
    {
        public Guid UserId { get; set; }
        public eAppCompteType LoginType { get; set; }
        public string Login { get; set; }
    }
}
