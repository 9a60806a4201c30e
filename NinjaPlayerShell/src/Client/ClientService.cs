/*
 * Keeps the clients supplied by MEF and tracks which one is logged in. Login and Logout check
 * their input, call the client, and on success update CurrentClient and publish a LoginEvent
 * carrying the client's GUID or a LogoutEvent, which the login view model listens for. A false
 * result leaves CurrentClient as it was, while exceptions are logged and rethrown. Only one
 * current client is kept, so a later successful Login replaces it.
 */
using CDFC.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace NinjaPlayerShell.Client
{
    using NinjaPlayer.Contracts.Client;

    [Export(typeof(IClientService))]
    sealed class ClientService : IClientService
    {
        private IEnumerable<IClient> _clients;

        public IClient CurrentClient { get; private set; }
        /// <summary>
        /// The Select projection keeps callers from casting the result back to the imported
        /// collection.
        /// </summary>
        public IEnumerable<IClient> AnyClients => _clients?.Select(p=>p);

        [ImportingConstructor]
        public ClientService([ImportMany] IEnumerable<IClient> clients)
        {
            _clients = clients;
        }

        public bool Login(IClient client, LoginSetting setting)
        {
            if (client == null)
                throw new ArgumentNullException(nameof(client));
            if (setting == null)
                throw new ArgumentNullException(nameof(setting));
            try
            {
                if (client.Login(setting))
                {
                    CurrentClient = client;
                    NinjaPlayer.Contracts.Helpers.PubEventHelper.Publish<NinjaPlayer.Contracts.Client.Events.LoginEvent, string>(client.GUID);
                    return true;
                }
            }catch(Exception e)
            {
                EventLogger.Logger.WriteCallerLine(e.Message);
                throw;
            }
            return false;
        }

        public bool Logout()
        {
            // Calling Logout with nobody logged in is a usage error, not a false result.
            if (CurrentClient == null)
                throw new InvalidOperationException($"{nameof(CurrentClient)} can't be null!");
            try
            {
                if (CurrentClient.Logout())
                {
                    CurrentClient = null;
                    NinjaPlayer.Contracts.Helpers.PubEventHelper.Publish<NinjaPlayer.Contracts.Client.Events.LogoutEvent>();
                    return true;
                }
            }catch(Exception e)
            {
                EventLogger.Logger.WriteCallerLine(e.Message);
                // Rethrows after logging so the caller can show the message.
                throw;
            }
            return false;
        }

        public IClient GetClientByGUID(string guid)
        {
            if(_clients == null)
            {
                EventLogger.Logger.WriteCallerLine($"{nameof(_clients)} can't be null.");
                return null;
            }
            // Exact, case-sensitive string match: the first matching client wins, and null means
            // no match.
            return _clients.FirstOrDefault(p => p.GUID == guid);

        }
    }
}
