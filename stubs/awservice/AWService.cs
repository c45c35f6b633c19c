// Stand-in for the author sign-in web service, whose server can't be had: no address is called. The builder's licence
// key is a placeholder, so this service refuses every session (status "Invalid", never "Active") and so never holds
// one open: no key pings true, no account is found, closing has nothing to close.
using System;

namespace ZonesAuthor.awservice
{
    public class APISession
    {
        public string Status;
        public Guid SessionToken;
    }

    public class Account
    {
    }

    public class AWService
    {
        public APISession OpenSession(string licenseKey, string user, string pw)
        {
            APISession session = new APISession();
            session.Status = "Invalid";
            return session;
        }

        public bool PingSession(string key)
        {
            return false;
        }

        public Account GetAccount(string key)
        {
            return null;
        }

        public void CloseSession(string licenseKey, string key)
        {
        }
    }
}
