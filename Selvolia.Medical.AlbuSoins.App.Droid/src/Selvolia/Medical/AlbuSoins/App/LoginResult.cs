using System;
using System.Collections.Generic;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The account the server signed in (Account/Login) or created (Account/Subscribe), with its practices.
    /// </summary>
    public class LoginResult
    {
        public Guid UserId { get; set; }
        public eAppCompteType LoginType { get; set; }
        public string Login { get; set; }
        public List<Cabinet> Cabinets { get; set; }
    }
}
