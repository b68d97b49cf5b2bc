/*
 * Final sign-up step. It lists the account types, and a tap on one posts the login and password
 * taken from the login screen, with that type, to Account/Subscribe. On success the server's
 * answer goes into Account, which raises a change notification. On failure the remote error is
 * shown and Account keeps its value.
 */
using System;
using Selvolia.Medical.Mobile.WebApi;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Sign-up: the user says who they are, which creates their account of that type.
    /// </summary>
    public class InscrClientTypeViewModel : InscrViewModel
    {
        public InscrClientTypeViewModel()
        {
            ClientTypes = Factory.Binder.BuildReactiveList(new[]
            {
                new ClientTypeItem(eAppCompteType.Infirmier, "Infirmier / infirmière"),
                new ClientTypeItem(eAppCompteType.Medecin, "Médecin"),
                new ClientTypeItem(eAppCompteType.Aidant, "Aidant"),
                new ClientTypeItem(eAppCompteType.Autre, "Autre")
            }, Subscribe);
        }

        public override string ScreenTitle
        {
            get
            {
                return "Vous êtes";
            }
        }

        [ListBinding(UIComponentName = "rvDataSource")]
        public AppReactiveList<ClientTypeItem> ClientTypes { get; }

        private async void Subscribe(ClientTypeItem _item)
        {
            try
            {
                // The type is sent as its enum's integer value.
                Account = (await Factory.RemoteManager.AlbuSoins.GetItem<LoginResult>("Account/Subscribe", new { Login, Password, ClientType = (int)_item.Type })).Data;
            }
            catch (Exception ex)
            {
                // Account is left as it was, so a failed sign-up gives the login screen no new
                // account.
                ASUiHelper.ShowRemoteError(ex);
            }
        }
    }

    /// <summary>
    /// A row of the sign-up's list: a type of account and its text.
    /// </summary>
    public class ClientTypeItem
    {
        public ClientTypeItem(eAppCompteType _type, string _text)
        {
            Type = _type;
            Text = _text;
        }

        public eAppCompteType Type { get; }
        public string Text { get; }

        /// <summary>
        /// The row reads as its label wherever it is turned into a string.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
}
