// Stands in for the app's server: the account routes (sign-in, subscription, forgotten password).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SQLite;

namespace Server
{
    /// <summary>The account routes: sign-in, subscription and forgotten password, against the accounts in the server's data.</summary>
    public static class AccountRoutes
    {
        public static void Map(WebApplication _app, SQLiteConnection _db)
        {
            _db.CreateTable<Account>();
            _db.CreateTable<Cabinet>();
            _app.MapPost("Account/Login", (Credentials _body) =>
            {
                Account account = Find(_db, _body.Login);
                return account == null || _body.Password == null || !account.HasPassword(_body.Password)
                    ? Answer.Refuse(StatusCodes.Status401Unauthorized, "Identifiant ou mot de passe incorrect.")
                    : Answer.Ok(SignedInAccount(_db, account));
            });
            _app.MapPost("Account/Subscribe", (Credentials _body) =>
            {
                if (Find(_db, _body.Login) != null)
                    return Answer.Refuse(StatusCodes.Status409Conflict, "Cet identifiant est déjà utilisé.");
                var account = new Account { UserId = Guid.NewGuid(), Login = _body.Login, LoginType = _body.ClientType };
                account.SetPassword(_body.Password);
                _db.Insert(account);
                return Answer.Ok(SignedInAccount(_db, account));
            });
            _app.MapPost("Account/ForgottenPassword", (Credentials _body) =>
            {
                Account account = Find(_db, _body.Login);
                return account == null
                    ? Answer.Refuse(StatusCodes.Status404NotFound, "Aucun compte ne correspond à cet identifiant.")
                    : Answer.Ok(null, "Un e-mail de réinitialisation du mot de passe a été envoyé à " + account.Login + ".");
            });
        }

        private static Account Find(SQLiteConnection _db, string _login)
        {
            return _db.Table<Account>().FirstOrDefault(a => a.Login == _login);
        }

        /// <summary>The signed-in account, with its practices.</summary>
        private static object SignedInAccount(SQLiteConnection _db, Account _account)
        {
            return new { _account.UserId, _account.LoginType, _account.Login, Cabinets = _db.Table<Cabinet>().Where(c => c.UserId == _account.UserId).ToList() };
        }

        /// <summary>The body the app sends to the account routes: the login, the password and, at subscription, the account type.</summary>
        public class Credentials
        {
            public string Login { get; set; }
            public string Password { get; set; }
            public int ClientType { get; set; }
        }
    }
}
